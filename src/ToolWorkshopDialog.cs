/*
 * Tool workshop dialog. It adds a levelup component and a combine-list component, and switches the
 * list between item sub-types when a tab is toggled or the dialog is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工具工作台，所有工具制作面板
/// </summary>
public class ToolWorkshopDialog : WorkshopDialogBasic
{
    #region ui初始化
    /// <summary>
    /// 切换子类别的Tabbar标签
    /// </summary>
    [Tooltip("切换子类别的Tabbar标签")]
    public CEToggleGroup tabbar;
    /// <summary>
    /// 每条合成信息的子CellRender
    /// </summary>
    [Tooltip("每条合成信息的子CellRender")]
    public GameObject CombineCellRenderPrefab;
    /// <summary>
    /// 默认进入的工作台子标签
    /// </summary>
    [Tooltip("默认进入的工作台子标签")]
    public int defaultEnterWorkshopSubTab;
    #endregion

    public override void Initialize()
    {
        AddSubComponent(new WorkshopLevelupCp());
        mListCp = new WorkshopCombinListCp();
        AddSubComponent(mListCp);
        if (tabbar != null)
        {
            tabbar.AddOnToggleChangeListener(OnClickTabbar);
        }
    }

    public override void OnShow()
    {
        if (tabbar != null)
        {
            // Tab toggles are expected to be named SubType_ followed by the number, which matches
            // the parse in OnClickTabbar.
            tabbar.ChangeTab("SubType_" + defaultEnterWorkshopSubTab);
        }
        mListCp.Refresh(defaultEnterWorkshopSubTab);
        base.OnShow();
    }
    #region cache
    private WorkshopCombinListCp mListCp;
    #endregion
    private void OnClickTabbar(Toggle _newTab)
    {
        // Skips the 8-character SubType_ prefix, so a toggle named SubType_3 refreshes the list
        // for sub-type 3. A name in any other format makes int.Parse throw.
        int partsSubType = int.Parse(_newTab.name.Substring(8));
        mListCp.Refresh(partsSubType);
    }
}
