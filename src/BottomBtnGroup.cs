/*
 * Opens the TreasureBoxListDialog through the shared dialog manager when its button is clicked.
 */
using UnityEngine;

public class BottomBtnGroup : MonoBehaviour
{
    public void OnClickOpenTreasureBoxListDialog()
    {
        CEDialogManger.instance.PopDialog("TreasureBoxListDialog");
    }
}
