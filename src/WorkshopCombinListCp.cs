/*
 * Builds the workshop's list of craftable items for one sub-type. Each refresh hides the rows in
 * use, clones a row from the dialog's prefab for every item of that sub-type, and orders the rows
 * by their sort value. The last sub-type is remembered, so the level-change and bag-change
 * notifications can rebuild the same list. It listens to those only while shown. Its dialog must
 * be a ToolWorkshopDialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Security = CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 工作台合成功能
/// </summary>
public class WorkshopCombinListCp : CEDialogComponent
{
    #region 继承函数
    protected override void DoInitialize()
    {
        mActiveCellRenderList = new List<WorkshopCombineItemCellRender>();
    }

    public override void OnShow()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoBagListChange", Refresh);
    }
    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::WorkshopLevelChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoBagListChange", Refresh);
    }

    #endregion
    #region 私有函数
    /// <summary>
    /// 刷新整个list中合成Item部分
    /// </summary>
    private void Refresh()
    {
        // This parameterless overload is the notification callback. It reuses the sub-type from
        // the last explicit refresh, which is 0 until one has been made.
        Refresh(mCurrentWorkshopSubType);
    }
    /// <summary>
    /// 刷新整个List
    /// </summary>
    /// <param name="_workshopSubType">刷新显示的工作台子类型</param>
    public void Refresh(int _workshopSubType)
    {
        mCurrentWorkshopSubType = _workshopSubType;
        RecycleAllCellRender();
        // The cast throws if this component sits in any other dialog type.
        var selfDlg = (ToolWorkshopDialog)mDialog;
        var list = MetaItemConfig.instance.GetMetaItemList();
        list.ForEach(meta =>
        {
            if (meta.workShopSubType == _workshopSubType)
            {
                var go = GeneralUtils.CECloneFromPool(selfDlg.CombineCellRenderPrefab);
                var render = go.GetComponent<WorkshopCombineItemCellRender>();
                render.Refresh(meta.ID);
                mActiveCellRenderList.Add(render);
                go.transform.SetParent(selfDlg.combineListRoot.transform);
                // Scale is reset after reparenting because SetParent keeps world scale by default,
                // which can leave the row scaled by the parent's transform.
                go.transform.localScale = Vector3.one;
            }
        });
        SortCellRenderOrder();
    }
    /// <summary>
    /// 调整List中CellRender的顺序
    /// </summary>
    private void SortCellRenderOrder()
    {
        mActiveCellRenderList.Sort((x, y) =>
        {
            int xOrder = x.GetCurrentMeta().sortOrder;
            int yOrder = y.GetCurrentMeta().sortOrder;
            // Equal orders compare as 0, and List.Sort is not stable, so rows with the same sort
            // order can appear in any order.
            if (xOrder == yOrder)
            {
                return 0;
            }
            return xOrder > yOrder ? 1 : -1;
        });
        // The sibling order follows the sorted list, so rows with sort orders 5, 2 and 9 are laid
        // out as 2, 5, 9.
        for (int i = 0; i < mActiveCellRenderList.Count; i++)
        {
            var tempTransform = mActiveCellRenderList[i].transform;
            tempTransform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// 回收所有已经活跃的CellRender设置为UnActive
    /// </summary>
    private void RecycleAllCellRender()
    {
        // Rows are only deactivated and dropped from the list; they stay parented under the list
        // root.
        mActiveCellRenderList.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
        mActiveCellRenderList.Clear();
    }
    #endregion
    #region Cache
    /// <summary>
    /// 工作台合成WorkType UI_Workshop_Type
    /// </summary>
    private int mCurrentWorkshopSubType;
    /// <summary>
    /// 当前显示的合成树形条目
    /// </summary>
    private List<WorkshopCombineItemCellRender> mActiveCellRenderList;
    #endregion
}
