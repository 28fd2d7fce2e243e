/*
 * Player bag dialog that switches between an inventory panel and a change-wear panel. Initialize
 * builds an animation helper, which records the panels' resting positions, plus components for the
 * bag list, wear switching, health tips and bag weight. Clicking a wear slot moves a selection
 * frame onto it, slides the wear panel in if it is not already showing, and has the switch
 * component list candidate items for that slot. mPanelDisplayType tracks which panel is showing,
 * so a repeated slot click only refreshes the list, and OnShow always returns to the inventory
 * panel.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerBagDialog : CEDialogBasic
{
    private enum PANEL_SHOW_TYPE
    {
        NONE,
        INVENTORY,
        CHANGE_WEAR
    }

    [Tooltip("Prefab:背包中的ListCellRender")]
    public GameObject PREFAB_BAG_LIST_CELL_RENDER;

    [Tooltip("Prefab:更换装备的ListCellRender")]
    public GameObject PREFAB_WEAR_ITEM_CELL_RENDER;
    
    [Tooltip("背包负重")]
    public CETextField bagWeightNumTF;

    [Tooltip("玩家当前身体状态的提示")]
    public CETextField playerStatusTipsTF;

    [Tooltip("更换装备时候,没有找到合适的物品提示")]
    public GameObject wearItemListNoFitDesc;

    [Tooltip("PH_隐藏点")]
    public GameObject phPanelHide;

    [Tooltip("背包面板")]
    public GameObject inventoryPanel;

    [Tooltip("点击装备图标时候的选择框")]
    public GameObject selectFrameCover;

    [Tooltip("更换装备面板")]
    public GameObject changeWearPanel;

    public GameObject wearPanelListContentRoot;

    public GameObject inventoryPanelListContentRoot;

    private PlayerBagDialogAnimationHelper mAnimation;
    private PlayerBagSwithWearPanelCp mSwithWearPanelCp;
    /// <summary>
    /// Starts at NONE, the enum's default, until OnShow sets INVENTORY.
    /// </summary>
    private PlayerBagDialog.PANEL_SHOW_TYPE mPanelDisplayType;


    public void OnClickWearItemIcon(PlayerWearItem _target)
    {
        selectFrameCover.SetActive(true);
        selectFrameCover.transform.position = _target.transform.position;

        // The panel animation plays only when coming from another panel; clicking a different slot
        // while the wear panel is open just refreshes the list.
        if(mPanelDisplayType != PANEL_SHOW_TYPE.CHANGE_WEAR)
        {
            mPanelDisplayType = PANEL_SHOW_TYPE.CHANGE_WEAR;
            mAnimation.SwithToWearPanel();
        }

        // The list is rebuilt for every click, since each slot offers different candidates.
        mSwithWearPanelCp.RefreshWearableItemList(_target);
    }

    public void OnClickCloseChangeWearPanel()
    {
        // The state is set and the animation played even if the inventory panel is already
        // showing.
        mPanelDisplayType = PANEL_SHOW_TYPE.INVENTORY;
        mAnimation.SwitchToInventoryPanel();
        selectFrameCover.SetActive(false);
    }

    #region ILifeCycle
    public override void Initialize()
    {
        // The helper reads the panels' current positions as their shown positions, so it must be
        // set up here, before any panel switch.
        mAnimation = new PlayerBagDialogAnimationHelper();
        mAnimation.Initialize(this);

        // <Inventory>
        var bagListCp = new PlayerBagListCp();
        bagListCp.CellRenderPrefab = PREFAB_BAG_LIST_CELL_RENDER;
        bagListCp.listRootGo = inventoryPanelListContentRoot;
        AddSubComponent(bagListCp);

        // <SwithPanel>
        mSwithWearPanelCp = new PlayerBagSwithWearPanelCp();
        AddSubComponent(mSwithWearPanelCp);

        // 玩家身体状态显示
        var healthTipsCp = new PlayerHealthTipsCp();
        healthTipsCp.playerStatusTipsTF = playerStatusTipsTF;
        AddSubComponent(healthTipsCp);

        // 负重显示
        var weightTFCp = new BagWeightTFCp();
        weightTFCp.weightTF = bagWeightNumTF;
        AddSubComponent(weightTFCp);
    }
    public override void OnShow()
    {
        // The panel is animated back only if the dialog was last closed on the wear panel; the
        // frame is hidden either way.
        if (mPanelDisplayType == PANEL_SHOW_TYPE.CHANGE_WEAR)
        {
            mAnimation.SwitchToInventoryPanel();
        }
        mPanelDisplayType = PANEL_SHOW_TYPE.INVENTORY;
        selectFrameCover.SetActive(false);
    }
    public override void OnHide()
    {

    }
    #endregion
}

public class PlayerBagDialogAnimationHelper
{
    /// <summary>
    /// Resting (shown) positions captured once in Initialize; the hidden position is always
    /// phPanelHide.
    /// </summary>
    private Vector3 mChangeWearPanelDefaultPosV3;
    private Vector3 mInventoryPanleDefaultPosV3;

    private PlayerBagDialog mTarget;

    public void Initialize(PlayerBagDialog _target)
    {
        mTarget = _target;
        mChangeWearPanelDefaultPosV3 = mTarget.changeWearPanel.transform.position;
        mInventoryPanleDefaultPosV3 = mTarget.inventoryPanel.transform.position;

        // Both panels stay active: the wear panel is parked at phPanelHide at 0.6 scale, so hiding
        // is done by position and scale, not SetActive.
        mTarget.changeWearPanel.SetActive(true);
        mTarget.changeWearPanel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        mTarget.changeWearPanel.transform.position = mTarget.phPanelHide.transform.position;

        mTarget.inventoryPanel.SetActive(true);
    }

    public void SwithToWearPanel()
    {
        // Both panels are snapped to their start states before tweening, so each switch always
        // animates from the same poses.
        mTarget.inventoryPanel.transform.position = mInventoryPanleDefaultPosV3;
        mTarget.inventoryPanel.transform.localScale = Vector3.one;
        mTarget.changeWearPanel.transform.position = mTarget.phPanelHide.transform.position;
        mTarget.changeWearPanel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        DoHidePanle(mTarget.inventoryPanel);
        DoShowPanel(mTarget.changeWearPanel, mChangeWearPanelDefaultPosV3);
    }

    public void SwitchToInventoryPanel()
    {
        mTarget.changeWearPanel.transform.position = mChangeWearPanelDefaultPosV3;
        mTarget.changeWearPanel.transform.localScale = Vector3.one;
        mTarget.inventoryPanel.transform.position = mTarget.phPanelHide.transform.position;
        mTarget.inventoryPanel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        DoHidePanle(mTarget.changeWearPanel);
        DoShowPanel(mTarget.inventoryPanel, mInventoryPanleDefaultPosV3);
    }

    private void DoHidePanle(GameObject _panel)
    {
        // Hiding moves the panel to phPanelHide and shrinks it over 0.3 seconds.
        _panel.transform.DOMove(mTarget.phPanelHide.transform.position, 0.3f);
        _panel.transform.DOScale(new Vector3(0.6f, 0.6f), 0.3f);
    }

    private void DoShowPanel(GameObject _panel, Vector3 _showPosV3)
    {
        // Showing moves the panel back to its recorded position at full scale over the same 0.3
        // seconds.
        _panel.transform.DOMove(_showPosV3, 0.3f);
        _panel.transform.DOScale(Vector3.one, 0.3f);
    }
}
