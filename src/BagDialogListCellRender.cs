/*
 * Opens the item info dialog for the item shown in the clicked bag cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagDialogListCellRender : ItemCellRenderBasic
{
    public override void OnClickCellRender()
    {
        // 这里打开一个信息Dialog, 显示该物品的信息
        CEDialogManger.instance.PopDialog("BagItemInfoDialog", vo);
    }
}
