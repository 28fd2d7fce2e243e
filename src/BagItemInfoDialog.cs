/*
 * Shows a bag item's localized name and description, looked up as "<metaID>_Name" and
 * "<metaID>_Desc", and picks the action buttons from the item's type and worn state. OnShow stores
 * the item before the buttons are set, because every click handler reads it. Wear and take-off
 * broadcast the same notification with the item and close. Use consumes one unit only when the
 * item's meta is useable.
 */
using UnityEngine;

public class BagItemInfoDialog : CEDialogBasic
{
  public CETextField itemDescTF;
  public CETextField itemNameTF;

  public GameObject wearBtn;
  public GameObject takeOffBtn;
  public GameObject useBtn;
  public GameObject okBtn;

  private ItemVo mVo;

  public override void OnShow<T> (T _arg1)
  {
    mVo = (ItemVo)(object)_arg1;
    itemNameTF.text = CopyEngineFacade.I18N.GetText (mVo.metaID + "_Name");
    itemDescTF.text = CopyEngineFacade.I18N.GetText (mVo.metaID + "_Desc");
    RefreshBtnDisplayByVo ();
  }

  private void RefreshBtnDisplayByVo ()
  {
    // Only FOOD, EQUIPMENT, THROWABLE, WEAPON and MATERIAL are handled; any other type leaves
    // every button as the previous show left it.
    if (mVo.meta.type == MetaItem.ITEM_TYPE.FOOD) {
      okBtn.SetActive (false);
      // Wear and take-off mirror isWear, so exactly one of the two is visible.
      wearBtn.SetActive (!mVo.isWear);
      takeOffBtn.SetActive (mVo.isWear);
      useBtn.SetActive (true);
    } else if (mVo.meta.type == MetaItem.ITEM_TYPE.EQUIPMENT || mVo.meta.type == MetaItem.ITEM_TYPE.THROWABLE || mVo.meta.type == MetaItem.ITEM_TYPE.WEAPON) {
      wearBtn.SetActive (!mVo.isWear);
      takeOffBtn.SetActive (mVo.isWear);
      okBtn.SetActive (false);
      useBtn.SetActive (false);
    } else if (mVo.meta.type == MetaItem.ITEM_TYPE.MATERIAL) {
      okBtn.SetActive (true);
      wearBtn.SetActive (false);
      takeOffBtn.SetActive (false);
      useBtn.SetActive (false);
    }
  }

  public void OnClickWearBtn ()
  {
    CopyEngineFacade.NOTIFY.Broadcast ("notify::BagDialogClickItemCellRenderChangeWear", mVo);
    this.Close ();
  }

  public void OnClickUseBtn ()
  {
    if (mVo != null && mVo.meta.isUseable) {
      PlayerVoHanlder.UseItem (mVo, 1);
    }
    this.Close ();
  }

  public void OnClickTakeOffBtn ()
  {
    // This sends the same event and payload as OnClickWearBtn, so a handler can only tell them
    // apart from the item's isWear flag.
    CopyEngineFacade.NOTIFY.Broadcast ("notify::BagDialogClickItemCellRenderChangeWear", mVo);
    this.Close ();
  }
}
