/*
 * Lets the player pick a floor. OnShow takes a zero-based current floor and a floor count. Toggles
 * named "1" to "10" under the group are shown up to that count, with the current floor's toggle
 * on. On OK the active toggle's name is turned back into a zero-based floor. The callback from
 * SetClickOkCallback runs with the stored user only when the floor changed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ElevatorChoiceFloorDialog : CEDialogBasic
{
  public CETextField nowFloorTF;
  public ToggleGroup toggleGroup;

  private int mCurrentFloorNum;
  private int mTotalFloorNum;
  private System.Action<GameObject, int> mClickOKCallback;
  private GameObject mTargetUser;

  public override void OnShow<T, U> (T _arg1, U _arg2)
  {
    mCurrentFloorNum = (int)(object)_arg1;
    mTotalFloorNum = (int)(object)_arg2;

    // The shown number is one-based, so current floor 0 displays as 1.
    nowFloorTF.text = string.Format (nowFloorTF.i18nText, mCurrentFloorNum + 1);
    RefreshToggleGroup ();
  }

  public void SetClickOkCallback (GameObject _targetUser, System.Action<GameObject, int> _callback)
  {
    mClickOKCallback = _callback;
    mTargetUser = _targetUser;
  }

  private void RefreshToggleGroup ()
  {
    // Ten toggles are fixed, so a floor count above 10 still shows only ten.
    for (int i = 1; i <= 10; i++) {
      DoRefreshEachToggle (i);
    }
  }

  private void DoRefreshEachToggle (int _toggleIndex)
  {
    Transform toggleTransform = toggleGroup.transform.Find (_toggleIndex + "");
    if (_toggleIndex <= mTotalFloorNum) { // 代表可以
      toggleTransform.gameObject.SetActive (true);
      Toggle toggle = toggleTransform.GetComponent<Toggle> ();
      // Example: current floor 2 turns on the toggle named "3".
      toggle.isOn = _toggleIndex == mCurrentFloorNum + 1; // Floor的番号是 比第几层大1
    } else {
      toggleTransform.gameObject.SetActive (false);
    }
  }

  public void OnClickOkBtn ()
  {
    Toggle target = toggleGroup.ActiveToggles ().FirstOrDefault ();
    // Toggle "3" gives floor 2; if that equals the current floor, no callback runs but the dialog
    // still closes.
    int targetFloor = int.Parse (target.name) - 1;
    if (targetFloor != mCurrentFloorNum) {
      if (mClickOKCallback != null)
        mClickOKCallback (mTargetUser, targetFloor);
    }
    Close ();
  }
}
