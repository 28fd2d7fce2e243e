/*
 * Base dialog shared by workshops, keyed by a workshop type string. On show it picks the icon
 * sprite by the workshop's current level. Its levelup button broadcasts the type and closes the
 * dialog, leaving the upgrade itself to whoever listens for that notification.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 工作台的基础类，所有的工作台均继承这个基础类，包括魔法工作台、工具工作台等
/// </summary>
public class WorkshopDialogBasic : CEDialogBasic
{
    #region ui初始化变量
    /// <summary>
    /// 工作台的ID名称的类型
    /// </summary>
    public string workshopType;
    /// <summary>
    /// This array is indexed directly by workshop level, so it needs one sprite for each level from
    /// 0 up to the maximum.
    /// </summary>
    public Sprite[] displaySprites;
    [Tooltip("合成List的Content节点")]
    public GameObject combineListRoot;
    #region levelup
    [Tooltip("如果可以升级则Group内部的信息才显示出来")]
    public GameObject canLevelupGroup;
    [Tooltip("已经达到最大等级的提示信息")]
    public CETextField reachMaxLevelTF;
    public CETextField workshopDestTF;
    public CETextField workshopLevelupTimeCostTF;
    public CETextField workshopLevelupEnergyCostTF;
    public CETextField workshopTitleTF;
    [Tooltip("升级需要花费的Item")]
    public ItemIcon[] levelupItemArray;
    [Tooltip("升级按钮")]
    public Button levelupBtn;
    #endregion
    public Image icon;
    #endregion
    public void OnClickLevelupBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast<string>("notify::WorkshopClickLevelupBtn", workshopType);
        Close();
    }
    public override void OnShow()
    {
        RefreshDisplayIcon();
    }
    private void RefreshDisplayIcon()
    {
        ObscuredInt currentLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(workshopType);
        icon.sprite = displaySprites[(int)currentLevel];
    }
}
