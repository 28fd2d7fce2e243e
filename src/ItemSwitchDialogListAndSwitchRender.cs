/*
 * One list component feeds either a chest's items or the player's bag into a panel of
 * ItemSwithDialog and hands the dialog's chest to every cell. The cell render forwards clicks as
 * notifications carrying its item and that chest, with a separate notification for bag clicks and
 * for chest clicks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 强行把箱子和物品化成了相同的Vo,这种方式使得渲染可以一致起来
/// </summary>

public class SwitchItemDialogChestPanelCp : ItemListCpBasic
{
    public enum TYPE
    {
        SEARCH_CHEST,
        BAG
    }

    public TYPE type;

    public override void OnShow()
    {
        // The key is spelled exactly as in ItemSwithDialog and must match the removal in OnHide.
        CopyEngineFacade.NOTIFY.AddListener("nofiy::ChestVoChange", Refresh);
        Refresh();
    }
    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("nofiy::ChestVoChange", Refresh);
    }

    protected override List<ItemVo> GetSourceItemVoList()
    {
        if (type == TYPE.SEARCH_CHEST)
        {
            // mDialog must be an ItemSwithDialog whose chestVo was already set in its OnShow.
            var dialog = mDialog as ItemSwithDialog;
            return dialog.chestVo.itemVoList;
        }
        else if (type == TYPE.BAG)
        {
            return VoManger.instance.playerVo.bagList;
        }
        // Any other type yields no list.
        return null;
    }

    protected override void SetCellRenderProperty(ItemCellRenderBasic _cellRender)
    {
        var dialog = mDialog as ItemSwithDialog;
        var render = _cellRender as SwitchItemCellRender;
        // Every cell gets the dialog's chest, so a click on a bag item can also name the chest it
        // moves into.
        render.chestVo = dialog.chestVo;
    }
}

public class SwitchItemCellRender : ItemCellRenderBasic
{
    public ChestVo chestVo;
    public TYPE type;

    /// <summary>
    /// A separate enum from the panel's TYPE; a SAFE_HOUSE_CHEST cell broadcasts nothing when
    /// clicked.
    /// </summary>
    public enum TYPE
    {
        BAG,
        SEARCH_CHEST,
        SAFE_HOUSE_CHEST
    }

    public override void OnClickCellRender()
    {
        if (type == TYPE.BAG)
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::SwitchItemClickBagItem", vo, chestVo);
        }
        else if (type == TYPE.SEARCH_CHEST)
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::SwitchItemClickSearchChestItem", vo, chestVo);
        }
    }
}
