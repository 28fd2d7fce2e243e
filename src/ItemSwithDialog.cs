/*
 * Item-swap dialog between a chest and the player's bag. Initialize adds a weight label and two
 * list panels, one for the chest and one for the bag, and both read chestVo from this dialog. On
 * show, chestVo comes either from the safe-house storage box or, given a chest UID, from the
 * building the player is in; the pick-all and save-all buttons then follow chest changes. The
 * buttons only broadcast requests that carry chestVo and leave the item moving to listeners.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ItemSwithDialog : CEDialogBasic
{
    public bool isSafeHouseStorage;

    public GameObject BagItemCellRenderPrefab;
    public GameObject bagPanelListRootGo;
    public CETextField bagWeightTF;

    public GameObject ChestItemCellRenderPrefab;
    public GameObject chestPanelListRootGo;

    /// <summary>
    /// Set at run time in OnShow and read by the panel components through mDialog, so it is hidden
    /// from the inspector.
    /// </summary>
    [HideInInspector]
    public ChestVo chestVo;
    public Button pickAllBtn;
    public Button saveAllBtn;

    public override void Initialize()
    {
        var bagWeightTFCp = new BagWeightTFCp();
        bagWeightTFCp.weightTF = bagWeightTF;
        AddSubComponent(bagWeightTFCp);

        var searchChestCp = new SwitchItemDialogChestPanelCp();
        searchChestCp.type = SwitchItemDialogChestPanelCp.TYPE.SEARCH_CHEST;
        searchChestCp.listRootGo = chestPanelListRootGo;
        searchChestCp.CellRenderPrefab = ChestItemCellRenderPrefab;
        AddSubComponent(searchChestCp);

        var bagCp = new SwitchItemDialogChestPanelCp();
        bagCp.type = SwitchItemDialogChestPanelCp.TYPE.BAG;
        bagCp.listRootGo = bagPanelListRootGo;
        bagCp.CellRenderPrefab = BagItemCellRenderPrefab;
        AddSubComponent(bagCp);
    }

    #region lifecycle
    public override void OnShow()
    {
        // Each OnShow overload acts for only one value of isSafeHouseStorage, so only one of them
        // sets chestVo and registers the listener.
        if(isSafeHouseStorage)
        {
            chestVo = VoManger.instance.gameVo.storageBox;

            RefreshAllBtn();
            CopyEngineFacade.NOTIFY.AddListener("nofiy::ChestVoChange", RefreshAllBtn);
        }
    }

    public override void OnShow<T>(T _arg1)
    {
        if(!isSafeHouseStorage)
        {
            // The argument must be a string chest UID; the cast goes through object because T is
            // generic, and any other type throws InvalidCastException.
            var chestUID = (string)(object)_arg1;

            chestVo = VoManger.instance.mapVo.currentEnterBuildVo.GetStuffVoByUID<ChestVo>(chestUID);

            RefreshAllBtn();
            CopyEngineFacade.NOTIFY.AddListener("nofiy::ChestVoChange", RefreshAllBtn);
        }
    }


    public override void OnHide()
    {
        // Removed on every hide and the close is broadcast, whichever OnShow path registered the
        // listener.
        CopyEngineFacade.NOTIFY.RemoveListener("nofiy::ChestVoChange", RefreshAllBtn);
        CopyEngineFacade.NOTIFY.Broadcast("notify::ChestDialogClose");
    }
#endregion
    private void RefreshAllBtn()
    {
        var bagItemList = VoManger.instance.playerVo.bagList;
        // Pick-all is enabled only while the chest holds at least one item.
        pickAllBtn.interactable = chestVo.itemVoList.Count > 0;

        // 当箱子是SafehouseStroage的时候
        if (saveAllBtn != null)
        {
            // Save-all is enabled unless every bag item is worn; All returns true on an empty
            // list, so an empty bag also disables it.
            saveAllBtn.interactable = !bagItemList.All(x=>x.isWear);
        }
    }


    public void OnClickPickUpAllBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::SwitchItemClickPickUpAllBtn", chestVo);
    }

    public void OnClickSaveAllBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::SwitchItemClickSaveAllBtn", chestVo);
    }
}
