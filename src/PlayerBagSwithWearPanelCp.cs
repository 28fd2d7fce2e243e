/*
 * Lists the items that can go into a clicked wear slot: bag items of the same wear type that are
 * not worn anywhere, plus the slot's current item. Each rebuild hides the previous renders, takes
 * new ones from the pool, sorts them and shows a hint when none fit. The last clicked slot is
 * kept, so a PlayerVoReferenceListChange notification rebuilds the list for that slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBagSwithWearPanelCp : CEDialogComponent
{
    /// <summary>
    /// Renders now shown; they are deactivated and the list cleared at the start of each rebuild.
    /// </summary>
    private List<PlayerWearableItemCellRender> mAllWearableItemList;

    /// <summary>
    /// 当前被点击的PlayerWearItem信息
    /// </summary>
    private PlayerWearItem mCurrentSelectItem;

    protected override void DoInitialize()
    {
        mAllWearableItemList = new List<PlayerWearableItemCellRender>();
    }

    public override void OnShow()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::PlayerVoReferenceListChange", Refresh);
    }

    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::PlayerVoReferenceListChange", Refresh);    
    }

    private void Refresh()
    {
        // Nothing to rebuild until a slot has been clicked at least once.
        if(mCurrentSelectItem!=null)
        {
            RefreshWearableItemList(mCurrentSelectItem);
        }
    }

    public void RefreshWearableItemList(PlayerWearItem _clickItem)
    {
        mCurrentSelectItem = _clickItem;
        RecyleOldCellRender();

        var dialog = mDialog as PlayerBagDialog;

        var vo = _clickItem.GetItemVo();

        // 将背包里可以穿戴的装备添加进去
        VoManger.instance.playerVo.bagList.ForEach(item => 
        {
            var meta = MetaItemConfig.instance.GetMetaItemByID(item.metaID);
            // The slot's current item is skipped here because it is added once below; items worn
            // in other slots are left out.
            if(meta.wearType == _clickItem.weraType && item != vo && !item.isWear)
            {
               PushCellRenderByVo(item, _clickItem);
            }
        });

        // 将当前穿戴的装备也添加进去
        if(vo!=null)
        {
            // The current item is added last and, being worn, its row shows the demount button.
            PushCellRenderByVo(vo, _clickItem);
        }

        SortCellRender();

        // 如果一个可以穿戴的装备都没有
        dialog.wearItemListNoFitDesc.SetActive(mAllWearableItemList.Count == 0);
    }

    /// <summary>
    /// 使用ItemVo生成PlayerWearableItemCellRender
    /// </summary>
    private void PushCellRenderByVo(ItemVo _vo, PlayerWearItem _clickItem)
    {
        var dialog = mDialog as PlayerBagDialog;

        var go = GeneralUtils.CECloneFromPool(dialog.PREFAB_WEAR_ITEM_CELL_RENDER);
        var render = go.GetComponent<PlayerWearableItemCellRender>();
        render.Refresh(_vo, _clickItem);
        go.transform.SetParent(dialog.wearPanelListContentRoot.transform);
        // Scale is reset after reparenting so the row keeps its prefab size under the content
        // root.
        go.transform.localScale = Vector3.one;
        mAllWearableItemList.Add(render);
    }

    /// <summary>
    /// 把上一次生成出来的ListCellRender回收掉
    /// </summary>
    private void RecyleOldCellRender()
    {
        mAllWearableItemList.ForEach(item => {
            item.gameObject.SetActive(false);
        });
        mAllWearableItemList.Clear();
    }

    /// <summary>
    /// 对将要显示出来的装备进行排序
    /// 排序规则1. 按照装备的类型
    /// 排序规则2. 按照插入list的顺序
    /// </summary>
    private void SortCellRender()
    {
        // Orders by meta sortOrder, then by sortIndex.
        mAllWearableItemList.Sort((_a, _b)=>
        {
            var itemVoA = _a.GetItemVo();
            var metaA = MetaItemConfig.instance.GetMetaItemByID(itemVoA.metaID);

            var itemVoB = _b.GetItemVo();
            var metaB = MetaItemConfig.instance.GetMetaItemByID(itemVoB.metaID);

            if(metaA.sortOrder == metaB.sortOrder)
            {
                return itemVoA.sortIndex.CompareTo(itemVoB.sortIndex);
            }else
            {
                // Example: sortOrder 2 against 5 returns -1, so A comes first; equal sortOrder
                // falls back to comparing sortIndex.
                return metaA.sortOrder > metaB.sortOrder ? 1 : -1;
            }
        });

        for (int i = 0; i < mAllWearableItemList.Count; i++)
        {
            var trans = mAllWearableItemList[i].transform;
            // The sorted order is applied to the layout through sibling indices.
            trans.SetSiblingIndex(i);
        }
    }
}
