/*
 * Shown on losing. OnShow stops background music, plays the lose sound, fills the display and
 * fires the "showLoseInfo" animator trigger. The display shows a reborn cost of 100, enables
 * reborn only before any reborn has been used, shows the box count for the current day or a no-box
 * message, and builds the survival time as TextMesh Pro sprite tags. Reborn checks for 100 coins
 * before broadcasting, and restart broadcasts its own event. Initialize must run before OnShow,
 * since it caches the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLoseDialog : CEDialogBasic
{
  /*
   * ==================================
   * 	Inspector references
   * ==================================
   */
  public CETextField rebornCostTF;
  public Button rebornBtn;
  public CETextField survivalDayTF;

  public GameObject haveBoxRootGo;
  public GameObject noBoxMsgTF;
  public CETextField boxNumTF;

  /*
   * ==================================
   * 	Private
   * ==================================
   */
  private Animator mAnimator;

  /*
   * ==================================
   * 	Life cycle
   * ==================================
   */
  public override void Initialize ()
  {
    mAnimator = GetComponent<Animator> ();
  }

  public override void OnShow ()
  {
    SoundManger.instance.SwitchBgMusic (SoundManger.BG.NONE);
    SoundManger.instance.PlayFX (SoundManger.FX.GUI_PlayerLose);
    RefreshDisplay ();
    mAnimator.SetTrigger ("showLoseInfo");
  }

  /*
   * ==================================
   * 	Private function
   * ==================================
   */
  private void RefreshDisplay ()
  {
    // This text and the coin check in OnClickRebornBtn use the same literal 100, so change both
    // together.
    rebornCostTF.text = string.Empty + 100;
    // rebornTime < 1 allows a reborn only while none has been used in this game.
    rebornBtn.interactable = VoManger.instance.gameVo.rebornTime < 1;

    // The boxes a restart grants; for example day 12 gives 2 boxes and day 4 gives none.
    int boxNum = GamePlayerDiedHandler.GetBoxNumByDay (VoManger.instance.gameVo.date.day);
    if (boxNum > 0) {
      noBoxMsgTF.SetActive (false);
      haveBoxRootGo.SetActive (true);
      boxNumTF.text = "X " + boxNum;
    } else {
      noBoxMsgTF.SetActive (true);
      haveBoxRootGo.SetActive (false);
    }

    RefreshSurvivalDayTF ();
  }

  private void RefreshSurvivalDayTF ()
  {
    // Example: day 3, 14:05 yields digit sprites 3, the "day" sprite, 1 and 4, the "hour" sprite,
    // then 5 and the "min" sprite; there is no zero padding.
    string numTxt = string.Empty;
    GameDateTime date = VoManger.instance.gameVo.date;

    DoPushDateNum (date.day, ref numTxt);
    numTxt += string.Format ("<sprite=\"NumFontA\" name=\"{0}\">", "day");

    DoPushDateNum (date.hour, ref numTxt);
    numTxt += string.Format ("<sprite=\"NumFontA\" name=\"{0}\">", "hour");

    DoPushDateNum (date.min, ref numTxt);
    numTxt += string.Format ("<sprite=\"NumFontA\" name=\"{0}\">", "min");

    survivalDayTF.text = numTxt;
  }

  private void DoPushDateNum (int _num, ref string _str)
  {
    // Each decimal digit becomes its own sprite tag whose index is that digit.
    string numTxt = string.Empty + _num;
    char[] charArray = numTxt.ToCharArray ();
    for (int i = 0; i < charArray.Length; i++) {
      _str += string.Format ("<sprite=\"NumFontA\" index={0}>", charArray [i]);
    }
  }


  /*
   * ===============
   * 	UI Function
   * ===============
   */
  public void OnClickRebornBtn ()
  {
    // Only the balance is checked here; no coins are subtracted in this dialog.
    if (VoManger.instance.appVo.coins >= 100) {
      CopyEngineFacade.NOTIFY.Broadcast ("notify::cthrish");
      Close ();
    } else {
      string desc = CopyEngineFacade.I18N.GetText ("Error_05");
      CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
    }
  }

  public void OnClickSwitchShareInfoBtn ()
  {
    mAnimator.SetTrigger ("showShareInfo");
  }

  public void OnClickShareBtn ()
  {
  }

  /*
   * ===============
   * 	Restart
   * ===============
   */
  public void OnClickRestarBtn ()
  {
    // Restart broadcasts without closing the dialog.
    CopyEngineFacade.NOTIFY.Broadcast ("notfy::cthgo");
  }
}
