/*
 * Shows an item's name and description from a metaID, plus one green button. The button uses one
 * unit when an ItemVo was passed and its meta is useable, and otherwise acts as OK; either way it
 * closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoDialog : CEDialogBasic
{
  public CETextField btnTF;
  public Button greenBtn;

  public CETextField itemDescTF;
  public CETextField itemNameTF;
  private ItemVo mVo;

  public override void OnShow<T, U> (T _arg1, U _arg2)
  {
    string metaID = (string)(object)_arg1;
    mVo = (ItemVo)(object)_arg2; // Can be null
    itemNameTF.text = CopyEngineFacade.I18N.GetText (metaID + "_Name");
    itemDescTF.text = CopyEngineFacade.I18N.GetText (metaID + "_Desc");

    // This is the same condition as in OnClickGreenBtn, so the label always matches what the click
    // does.
    string greenBtnKey = mVo != null && mVo.meta.isUseable ? "Button_Use" : "Button_OK";
    btnTF.text = CopyEngineFacade.I18N.GetText (greenBtnKey);
  }

  public void OnClickGreenBtn ()
  {
    if (mVo != null && mVo.meta.isUseable) {
      PlayerVoHanlder.UseItem (mVo, 1);
    }

    Close ();
  }
}
