/*
 * Shows a buff's localized name and description, looked up as "<buffID>_Name" and "<buffID>_Desc"
 * from the string passed to OnShow.
 */
using UnityEngine;
using TMPro;

namespace Code.GUI.Dialogs.ItemInfoDialog
{
  public class BuffInfoDialog : CEDialogBasic
  {
    public TextMeshProUGUI itemDescTF;
    public TextMeshProUGUI itemNameTF;

    public override void OnShow<T> (T _arg1)
    {
      string buffID = (string)(object)_arg1;
      itemNameTF.text = CopyEngineFacade.I18N.GetText (buffID + "_Name");
      itemDescTF.text = CopyEngineFacade.I18N.GetText (buffID + "_Desc");
    }
  }
}
