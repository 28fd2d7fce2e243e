/*
 * One row of the tool list, bound to a MetaItem by Initialize, which sets the icon and text and
 * then calls Refresh. Refresh shows the owned count from appVo.outGameItemVoList and shows exactly
 * one of three buttons. Demount appears if the item sits in the currently selected slot. Equip
 * appears if at least one is owned. Otherwise buy appears, with the price and currency icon.
 * Button clicks broadcast the item's ID, and the icon click opens ItemInfoDialog.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Code.Data.Vo.BlackBoard;

namespace Code.GUI.Dialogs.ChoiceTools
{
  public class ChoiceToolsListCellRender : MonoBehaviour
  {
    /**
     * ===================================================
     * 	Inspector references
     * ===================================================
     */
    public TextMeshProUGUI descTF;
    public TextMeshProUGUI numTF;
    public Image icon;

    public TextMeshProUGUI buyPriceTF;
    public GameObject coinsIcon;
    public GameObject crashIcon;
    public GameObject equipBtn;
    public GameObject demountBtn;
    public GameObject buyBtn;


    /// <summary>
    /// Set by Initialize and read by every other method, so Initialize must run before Refresh or
    /// any click.
    /// </summary>
    private MetaItem mCurrentMeta;

    /**
    * ==================================================
    * 	Public
    * ==================================================
    */
    public void Initialize (MetaItem _meta)
    {
      mCurrentMeta = _meta;
      icon.sprite = CopyEngineFacade.RES.GetRes<Sprite> (string.Format ("Img/Item/{0}", mCurrentMeta.ID));
      icon.SetNativeSize ();
      string desc = CopyEngineFacade.I18N.GetText (string.Format ("{0}_Name", mCurrentMeta.ID));
      // Name and description share one text field, on separate lines.
      desc += "\n";
      desc += CopyEngineFacade.I18N.GetText (string.Format ("{0}_Desc", mCurrentMeta.ID));
      descTF.text = desc;
      Refresh ();
    }

    public void Refresh ()
    {
      RefreshItemNum ();
      RefreshBtn ();
    }

    /// <summary>
    /// Returns the bound meta's sortOrder so callers can order the cells.
    /// </summary>
    public int GetSortOder ()
    {
      return mCurrentMeta.sortOrder;
    }

    /**
    * ==================================================
    * 	Private
    * ==================================================
    */
    private void RefreshItemNum ()
    {
      // Find returns the first entry with this metaID, or null when none exists.
      ItemVo vo = VoManger.instance.appVo.outGameItemVoList.Find (x => x.metaID == mCurrentMeta.ID);
      if (vo != null && vo.num > 0) {
        numTF.text = string.Empty + vo.num;
      } else {
        // A missing entry and a zero count both display a red 0.
        numTF.text = string.Format ("<color=red>{0}", 0);
      }
    }

    private void RefreshBtn ()
    {
      BlackBoardVo black = VoManger.instance.blackBoard;
      // Only the currently selected slot is checked, so an item placed in another slot still shows
      // equip or buy here.
      string metaID = black.choiceToolSelectMetaIDs [black.choiceToolSelectIndex];
      if (metaID != null && metaID == mCurrentMeta.ID) {
        demountBtn.SetActive (true);
        equipBtn.SetActive (false);
        buyBtn.SetActive (false);
        return;
      }

      // Ownership is checked only after the slot test, so an equipped item shows demount even with
      // a count of 0.
      ItemVo vo = VoManger.instance.appVo.outGameItemVoList.Find (x => x.metaID == mCurrentMeta.ID);
      if (vo != null && vo.num > 0) {
        demountBtn.SetActive (false);
        equipBtn.SetActive (true);
        buyBtn.SetActive (false);
        return;
      }

      demountBtn.SetActive (false);
      equipBtn.SetActive (false);
      buyBtn.SetActive (true);
      buyPriceTF.text = string.Empty + mCurrentMeta.outBuyPrice;
      // outBuyType 1 shows the coins icon and any other value shows the other icon, matching the
      // mediator, which charges coins for type 1 and diamonds otherwise.
      if (mCurrentMeta.outBuyType == 1) {
        coinsIcon.SetActive (true);
        crashIcon.SetActive (false);
      } else {
        coinsIcon.SetActive (false);
        crashIcon.SetActive (true);
      }
    }

    /**
    * ==================================================
    * 	UI event
    * ==================================================
    */
    public void OnClickItemIcon ()
    {
      // Passing a null ItemVo makes ItemInfoDialog label its button OK and skip use.
      CEDialogManger.instance.PopDialog ("ItemInfoDialog", mCurrentMeta.ID, (ItemVo)null);
    }

    public void OnClickEquipBtn ()
    {
      CopyEngineFacade.NOTIFY.Broadcast ("notify::ChoiceToolsDialogClickEquipBtn", mCurrentMeta.ID);
    }

    public void OnClickDemountBtn ()
    {
      CopyEngineFacade.NOTIFY.Broadcast ("notify::ChoiceToolsDialogClickDemountBtn", mCurrentMeta.ID);
    }

    public void OnClickBuyBtn ()
    {
      CopyEngineFacade.NOTIFY.Broadcast ("notify::ChoiceToolsDialogClickBuyBtn", mCurrentMeta.ID);
    }
  }
}
