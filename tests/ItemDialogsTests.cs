/*
 * Drives the item dialogs through their own click handlers: chest and storage transfer, the bag
 * and worn slots, item and buff info, and NPC trading. All of it runs on the player and game data
 * in VoManger. Each test opens a dialog as the game does, through an object's Interactive, a
 * button or a notice. It then clicks cells found by metaID and checks both the data lists and the
 * shown cells. Step runs the frame that redraws the lists after a click. Some checks read numbers
 * straight from config, such as item weights, trade values and stock.
 */
using System.Linq;
using Code.Data.Vo.Player.Buff;
using Code.GUI.Dialogs.ItemInfoDialog;
using Code.GUI.SceneUI.GameSceneUI.BuffIconBar;
using UnityEngine;
using Xunit;
using static ItemDialogsHost;

// Chests, safe-house storage, the bag, equipment, item and buff info, trading (J26, J43–J47).
public class ItemDialogsTests : GameTest
{
    public ItemDialogsTests() => SafeHouseHost.Build();

    [Fact]
    public void J26_SearchChestTakesPutsPicksAllAndRemovesTheEmptiedChest()
    {
        // The chest is rolled for a Tutorial building, so its loot is fixed by config.
        var chest = Chest("Tutorial");

        chest.Interactive(null);

        var dialog = Find<ItemSwithDialog>();
        var chestVo = dialog.chestVo;
        // The dialog holds the very chest record the building lists as its only passive stuff.
        Assert.Same(VoManger.instance.mapVo.currentEnterBuildVo.allPassiveCreateStuffList.Single(), chestVo);
        // Tutorial_Box1: two Item1001 and one Item5002.
        Assert.Equal(2, Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").num);
        // A click moves one item, not the stack: the bag then holds 1 and its weight reads 1 of
        // 100.
        Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").OnClickCellRender();
        Step();
        Assert.Equal(1, BagNum("Item1001"));
        Assert.Equal("1/100", dialog.bagWeightTF.text);
        // Clicking the bag cell moves it back, so the chest again shows 2.
        Cell<SwitchItemCellRender>(dialog.bagPanelListRootGo, "Item1001").OnClickCellRender();
        Step();
        Assert.Equal(0, BagNum("Item1001"));
        Assert.Equal(2, Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").num);

        // Pick-all empties the chest record and its shown cells and disables its own button.
        dialog.OnClickPickUpAllBtn();
        Step();
        Assert.Empty(chestVo.itemVoList);
        Assert.Empty(Cells<SwitchItemCellRender>(dialog.chestPanelListRootGo));
        Assert.Equal(new[] { 2, 1 }, new[] { BagNum("Item1001"), BagNum("Item5002") });
        Assert.False(dialog.pickAllBtn.interactable);

        // The chest is removed a moment after closing, once it is empty; by then the Unity object
        // compares equal to null.
        dialog.GetComponentInChildren<DialogCloseButton>().OnClickBtn();
        RunSeconds(1.5f);
        Assert.True(chestVo.isRemoved);
        Assert.True(chest == null);
    }

    [Fact]
    public void ChestTakeStopsAtTheWeightLimitAndAChestWithLootStays()
    {
        var chest = Chest("Tutorial");
        // A max weight of 1 leaves room for exactly one Item1001.
        VoManger.instance.playerVo.property.maxWeight = 1;
        chest.Interactive(null);
        var dialog = Find<ItemSwithDialog>();

        // Reaching the limit exactly is allowed; one more is refused with Error_01.
        Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").OnClickCellRender();
        Step();
        Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").OnClickCellRender();
        Step();
        Assert.Equal(1, BagNum("Item1001"));
        Assert.Contains(Text("Error_01"), ShownMessages().Single());
        // Pick-all that moves nothing shows the error too and leaves the chest as it was.
        dialog.OnClickPickUpAllBtn();
        Step();
        Assert.Equal(2, ShownMessages().Length);
        // Both stacks stay in the chest: the one Item1001 left and the Item5002.
        Assert.Equal(2, dialog.chestVo.itemVoList.Count);

        // Pick-all takes what fits, most preferred stack first, and stops at the first that does not fit.
        VoManger.instance.playerVo.property.maxWeight = 2;
        // With room for one more, the Item5002 goes in and the Item1001 stack stays behind.
        dialog.OnClickPickUpAllBtn();
        Step();
        Assert.Equal(new[] { 1, 1 }, new[] { BagNum("Item1001"), BagNum("Item5002") });
        Assert.Equal("Item1001", dialog.chestVo.itemVoList.Single().metaID);

        dialog.Close();
        RunSeconds(1.5f);
        // The chest still holds loot, so closing keeps both the record and the object.
        Assert.False(dialog.chestVo.isRemoved);
        Assert.True(chest != null);
    }

    // Finds 6, 7, 25: more than 16 different items that share one sortOrder sort like any other list.
    [Fact]
    public void ListsOfManyItemsWithOneSortOrderShowAndPickUpAll()
    {
        var metas = MetaItemConfig.instance.GetMetaItemList().Take(20).ToList();
        // These edits change shared config items in place, giving all 20 the same sortOrder and a
        // place in the prepare list.
        metas.ForEach(m => { m.sortOrder = 1; m.isShowInPrepare = 1; });
        metas.ForEach(m => Give(m.ID, 1));
        // A max weight of 1000 keeps weight from limiting any move here.
        VoManger.instance.playerVo.property.maxWeight = 1000;
        SafeHouseHost.Furniture(SafeHouseFurniture.TYPE.STORAGE).Interactive(null);
        var dialog = Find<ItemSwithDialog>();
        Assert.Equal(20, Cells<SwitchItemCellRender>(dialog.bagPanelListRootGo).Length);

        // Save-all and then pick-all move all 20 stacks out and back, with none lost in sorting.
        dialog.OnClickSaveAllBtn();
        Step();
        Assert.Equal(20, Cells<SwitchItemCellRender>(dialog.chestPanelListRootGo).Length);
        dialog.OnClickPickUpAllBtn();
        Step();
        Assert.Equal(20, VoManger.instance.playerVo.bagList.Count);

        var tools = CEDialogManger.instance.PopDialog("ChoiceToolsDialog");
        // The 20 and the three prepare items.
        Assert.Equal(23, tools.GetComponentsInChildren<Code.GUI.Dialogs.ChoiceTools.ChoiceToolsListCellRender>().Length);
    }

    [Fact]
    public void J47_StorageBoxSavesAllUnwornBagItemsAndGivesThemBack()
    {
        var storage = SafeHouseHost.Furniture(SafeHouseFurniture.TYPE.STORAGE);
        Give("Item1001", 3);
        var hat = Give("Item2001", 1);
        // This notice is the bag's wear toggle, so the hat is worn before the storage opens.
        CopyEngineFacade.NOTIFY.Broadcast("notify::BagDialogClickItemCellRenderChangeWear", hat);

        // Storage furniture opens the same switch dialog, with the game's storage box as the chest
        // side.
        storage.Interactive(null);

        var dialog = Find<ItemSwithDialog>();
        Assert.Same(VoManger.instance.gameVo.storageBox, dialog.chestVo);
        Assert.True(dialog.saveAllBtn.interactable);
        dialog.OnClickSaveAllBtn();
        Step();
        // Save-all moves only the unworn stack, and the button turns off once nothing unworn is
        // left.
        Assert.Equal(3, (int)dialog.chestVo.itemVoList.Single().num);
        Assert.Same(hat, VoManger.instance.playerVo.bagList.Single());
        Assert.False(dialog.saveAllBtn.interactable);
        Assert.Single(Cells<SwitchItemCellRender>(dialog.bagPanelListRootGo));

        // Taking back from storage also moves one at a time: 1 in the bag, 2 left in storage.
        Cell<SwitchItemCellRender>(dialog.chestPanelListRootGo, "Item1001").OnClickCellRender();
        Step();
        Assert.Equal(1, BagNum("Item1001"));
        Assert.Equal(2, (int)VoManger.instance.gameVo.storageBox.itemVoList.Single().num);
    }

    [Fact]
    public void StorageClickOnAWornItemLeavesItWornInTheBag()
    {
        var hat = Give("Item2001", 1);
        CopyEngineFacade.NOTIFY.Broadcast("notify::BagDialogClickItemCellRenderChangeWear", hat);
        SafeHouseHost.Furniture(SafeHouseFurniture.TYPE.STORAGE).Interactive(null);
        var dialog = Find<ItemSwithDialog>();

        // A click on a worn item in the storage dialog moves nothing: the hat stays first in
        // equipment and in the bag.
        Cell<SwitchItemCellRender>(dialog.bagPanelListRootGo, "Item2001").OnClickCellRender();
        Step();

        Assert.Same(hat, VoManger.instance.playerVo.equipmentList[0]);
        Assert.Same(hat, VoManger.instance.playerVo.bagList.Single());
        Assert.Empty(dialog.chestVo.itemVoList);
    }

    /// <summary>
    /// Matches shown cells by their data's metaID. First throws if no cell matches, which fails the
    /// test.
    /// </summary>
    private static TradeItemCellRender TradeCell(Transform root, string metaID) =>
        Cells<TradeItemCellRender>(root).First(c => c.data.metaID == metaID);

    [Fact]
    public void J43_TradeButtonMovesTheItemsThroughTheHandlerAndRaisesTheRelationship()
    {
        Give("Item1004", 2);
        var (bar, npc) = NpcBar("NPC01");

        // The trade dialog opens on the bag weight, here 2 × Item1004 = "2/100", and the NPC's
        // default line.
        bar.OnClickTreadBtn();

        var dialog = Find<TradeNPCDialog>();
        Assert.Equal("2/100", dialog.weightTF.text);
        Assert.Equal(Text("NPC01_TradeDefault"), dialog.npcTalkTF.text);
        TradeCell(dialog.npcBagListRoot, "Item5001").OnClickCellRender();
        Assert.Equal(Text("Dialog_TradeNPC_08"), dialog.npcTalkTF.text);
        Assert.False(dialog.tradeBtn.interactable);
        TradeCell(dialog.playerBagListRoot, "Item1004").OnClickCellRender();
        TradeCell(dialog.playerBagListRoot, "Item1004").OnClickCellRender();
        Assert.Equal(2, (int)TradeCell(dialog.playerTradeListRoot, "Item1004").data.num);
        Assert.Equal(Text("Dialog_TradeNPC_10"), dialog.npcTalkTF.text);
        Assert.True(dialog.tradeBtn.interactable);

        dialog.OnClickTradeBtn();

        // Player side 2 × 5 against 3: the relationship rises by 7.
        Assert.Equal(7, (int)npc.relationship);
        // The NPC's stock of Item5001 drops by one to 4. The NPC offer list empties, and the bag
        // redraws with the new item and weight.
        Assert.Equal(new[] { 0, 1 }, new[] { BagNum("Item1004"), BagNum("Item5001") });
        Assert.Equal(4, (int)npc.tradeItemList.First(x => x.metaID == "Item5001").num);
        Assert.Empty(Cells<TradeItemCellRender>(dialog.npcTradeListRoot));
        Assert.Equal(1, (int)TradeCell(dialog.playerBagListRoot, "Item5001").data.num);
        Assert.Equal("1/100", dialog.weightTF.text);
    }

    [Fact]
    public void TradeLocksStockAboveTheRelationshipAndJudgesTheDealByValue()
    {
        Give("Item5001", 1);
        var gun = Give("Item4001", 1);
        gun.durability = 25;
        // Relationship 10 shows text 04.
        var (bar, npc) = NpcBar("NPC01", 10);
        bar.OnClickTreadBtn();
        var dialog = Find<TradeNPCDialog>();
        Assert.Equal(Text("Dialog_TradeNPC_04"), dialog.relationshipTF.text);

        // Item4002 needs 20: shown locked; a tap only tells so.
        var locked = TradeCell(dialog.npcBagListRoot, "Item4002");
        Assert.True(locked.noShowCover.activeSelf);
        // Tapping a locked item only shows the fly message and moves nothing to the offer.
        locked.OnClickCellRender();
        Step();
        Assert.Contains(Text("FlyMsg_03"), ShownMessages().Single());
        Assert.Empty(Cells<TradeItemCellRender>(dialog.npcTradeListRoot));

        // Item1016 needs 10: open. Three at 1 against one Item5001 at 3 is fair.
        for (int i = 0; i < 3; i++)
            TradeCell(dialog.npcBagListRoot, "Item1016").OnClickCellRender();
        TradeCell(dialog.playerBagListRoot, "Item5001").OnClickCellRender();
        Assert.Equal(Text("Dialog_TradeNPC_09"), dialog.npcTalkTF.text);
        // One taken back: 3 against 2 is generous.
        TradeCell(dialog.npcTradeListRoot, "Item1016").OnClickCellRender();
        Assert.Equal(18, (int)TradeCell(dialog.npcBagListRoot, "Item1016").data.num);
        Assert.Equal(Text("Dialog_TradeNPC_10"), dialog.npcTalkTF.text);
        // A weapon is valued by the durability left: Item4001 (10) at 25 of 50 adds 5.
        TradeCell(dialog.playerBagListRoot, "Item4001").OnClickCellRender();

        // Player side 3 + 5 = 8 against 2 raises the relationship by 6, from 10 to 16, and the
        // text changes to 05.
        dialog.OnClickTradeBtn();

        Assert.Equal(16, (int)npc.relationship);
        Assert.Equal(Text("Dialog_TradeNPC_05"), dialog.relationshipTF.text);
        Assert.Equal(new[] { 0, 0, 2 }, new[] { BagNum("Item5001"), BagNum("Item4001"), BagNum("Item1016") });
    }

    [Fact]
    public void TradeOffersNoWornItems()
    {
        var hat = Give("Item2001", 1);
        CopyEngineFacade.NOTIFY.Broadcast("notify::BagDialogClickItemCellRenderChangeWear", hat);
        Give("Item1004", 1);

        // Item1 of the pair is the bar; the NPC data is not needed here.
        NpcBar("NPC01").Item1.OnClickTreadBtn();

        // The worn hat is left out of the offer, so only Item1004 is shown.
        Assert.Equal("Item1004", Cells<TradeItemCellRender>(Find<TradeNPCDialog>().playerBagListRoot).Single().data.metaID);
    }

    [Fact]
    public void J44_BagButtonOpensTheBagWithItsListWeightAndTipsAndACellOpensItsInfo()
    {
        Give("Item1001", 25);

        // The bag button opens PlayerBagDialog directly.
        new GameObject("BagBtn").AddComponent<BagBtn>().OnClickBagIcon();

        var dialog = Find<PlayerBagDialog>();
        var cells = Cells<BagDialogListCellRender>(dialog.inventoryPanelListContentRoot);
        // 25 of one item are shown as a cell of 20 and a cell of 5.
        Assert.Equal(new[] { 20, 5 }, cells.Select(c => c.num));
        Assert.Equal("25/100", dialog.bagWeightNumTF.text);
        // After blood is lost and max weight is cut, one frame updates the status tip and shows
        // the weight over the limit in red.
        VoManger.instance.playerVo.property.SubBlood(150);
        VoManger.instance.playerVo.property.SetMaxWeight(20);
        Step();
        Assert.Equal(Text("PlayerStatus_5"), dialog.playerStatusTipsTF.text);
        Assert.Equal("<color=red>25</color>/20", dialog.bagWeightNumTF.text);

        // The info dialog for a plain item shows OK and neither wear nor use.
        cells[1].OnClickCellRender();

        var info = Find<BagItemInfoDialog>();
        Assert.Equal(Text("Item1001_Name"), info.itemNameTF.text);
        Assert.True(info.okBtn.activeSelf);
        Assert.False(info.wearBtn.activeSelf || info.useBtn.activeSelf);
    }

    [Fact]
    public void J45_SlotAndInfoDialogWearItemsRecalculateMaximaAndTheWeaponSlotNotifies()
    {
        var hat = Give("Item2001", 1);
        var gun = Give("Item4001", 1);
        int weaponChanges = 0;
        CopyEngineFacade.NOTIFY.AddListener("notify::UseWeaponChange", () => weaponChanges++);
        new GameObject("BagBtn").AddComponent<BagBtn>().OnClickBagIcon();
        var dialog = Find<PlayerBagDialog>();
        var player = VoManger.instance.playerVo;
        var hatSlot = dialog.GetComponentsInChildren<PlayerWearItem>().First(s => s.weraType == MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_HAT);

        // Clicking the hat slot lists wearable hats in the bag, here only this one.
        dialog.OnClickWearItemIcon(hatSlot);
        var candidate = Cells<PlayerWearableItemCellRender>(dialog.wearPanelListContentRoot).Single();
        Assert.Same(hat, candidate.GetItemVo());
        candidate.ClickEquipmentBtn();
        Step();

        Assert.Same(hat, player.equipmentList[0]);
        // Wearing the hat raises max blood from the 200 checked after its removal to 220. The
        // slot's plus sign hides, and the cell switches to a demount button.
        Assert.Equal(220, (int)player.property.maxBlood);
        Assert.False(hatSlot.GetComponent<ItemIcon>().symbolPlus.gameObject.activeSelf);
        Assert.True(Cells<PlayerWearableItemCellRender>(dialog.wearPanelListContentRoot).Single().demountBtn.gameObject.activeSelf);

        Cell<BagDialogListCellRender>(dialog.inventoryPanelListContentRoot, "Item4001").OnClickCellRender();
        Find<BagItemInfoDialog>().OnClickWearBtn();
        Step();
        Assert.Same(gun, player.weaponList[0]);
        // Taking off the selected weapon resets selectWeaponIndex to −1 and sends one
        // UseWeaponChange notice.
        player.selectWeaponIndex = 0;
        Cell<BagDialogListCellRender>(dialog.inventoryPanelListContentRoot, "Item4001").OnClickCellRender();
        var info = Find<BagItemInfoDialog>();
        Assert.True(info.takeOffBtn.activeSelf);
        info.OnClickTakeOffBtn();
        Step();

        Assert.Null(player.weaponList[0]);
        Assert.Equal(-1, player.selectWeaponIndex);
        Assert.Equal(1, weaponChanges);
        // Demounting through the slot list clears the worn flag and sets max blood back to 200.
        Cells<PlayerWearableItemCellRender>(dialog.wearPanelListContentRoot).Single().ClickDemounBtn();
        Assert.Null(player.equipmentList[0]);
        Assert.False(hat.isWear);
        Assert.Equal(200, (int)player.property.maxBlood);
    }

    [Fact]
    public void QuickItemsFillTheFirstFreeSlotThenReplaceTheLastAndASlotOffersOnlyItsType()
    {
        var items = new[] { "Item5001", "Item5002", "Item5006", "Item6003", "Item3001" }.Select(id => Give(id, 1)).ToArray();
        // Each broadcast wears the item where it fits. The four quick slots take the first four,
        // then the fifth replaces the last, leaving items[3] unworn.
        foreach (var vo in items)
            CopyEngineFacade.NOTIFY.Broadcast("notify::BagDialogClickItemCellRenderChangeWear", vo);
        Assert.Equal(new[] { items[0], items[1], items[2], items[4] }, VoManger.instance.playerVo.useableItemList);
        Assert.False(items[3].isWear);

        new GameObject("BagBtn").AddComponent<BagBtn>().OnClickBagIcon();
        var dialog = Find<PlayerBagDialog>();
        var slots = dialog.GetComponentsInChildren<PlayerWearItem>();
        // Quick slot 3 offers both quick items not in slots 0–2. The OrderBy fixes the order for
        // the check, so the dialog's own order doesn't matter.
        dialog.OnClickWearItemIcon(slots.Single(s => s.weraType == MetaItem.ITEM_WEAR_TYPE.USEABLE && s.index == 3));
        var offered = Cells<PlayerWearableItemCellRender>(dialog.wearPanelListContentRoot).Select(c => c.GetItemVo());
        Assert.Equal(new[] { items[3], items[4] }, offered.OrderBy(vo => vo == items[4]));
        Assert.False(dialog.wearItemListNoFitDesc.activeSelf);
        // No shirt is owned, so the shirt slot's list is empty and the no-fit text shows.
        dialog.OnClickWearItemIcon(slots.Single(s => s.weraType == MetaItem.ITEM_WEAR_TYPE.EQUIPMENT_SHIRT));
        Assert.Empty(Cells<PlayerWearableItemCellRender>(dialog.wearPanelListContentRoot));
        Assert.True(dialog.wearItemListNoFitDesc.activeSelf);
    }

    [Fact]
    public void J46_ItemIconAndBuffIconOpenTheirInfoDialogs()
    {
        var iconGo = new GameObject("ItemIcon");
        var icon = iconGo.AddComponent<ItemIcon>();
        icon.icon = new GameObject("Icon").AddComponent<UnityEngine.UI.Image>();
        icon.symbolPlus = new GameObject("SymbolPlus").AddComponent<UnityEngine.UI.Image>();
        icon.label = new GameObject("Label").AddComponent<CETextField>();
        // The icon needs its image, plus sign and label set before DisplayAsInventoryIcon can fill
        // them.
        ItemIcon.DisplayAsInventoryIcon(icon, "Item5001", 3);

        // Opened from an icon, the info dialog shows name, description and an OK button.
        icon.OnClickPopCanNotUseItemInfoDialog();

        var info = Find<ItemInfoDialog>();
        Assert.Equal(Text("Item5001_Name"), info.itemNameTF.text);
        Assert.Equal(Text("Item5001_Desc"), info.itemDescTF.text);
        Assert.Equal(Text("Button_OK"), info.btnTF.text);

        var buffIcon = Object.Instantiate(Resources.Load<GameObject>("Prefab/GUI/BuffIcon")).GetComponent<BuffIconCp>();
        // A buff icon initialized with only a buffID is enough for its info dialog.
        buffIcon.Initialize(new BuffVo { buffID = "Buff001" }, 1);
        buffIcon.OnClickBuffIcon();

        var buffInfo = Find<BuffInfoDialog>();
        Assert.Equal(Text("Buff001_Name"), buffInfo.itemNameTF.text);
        Assert.Equal(Text("Buff001_Desc"), buffInfo.itemDescTF.text);
    }

    [Fact]
    public void InfoOfAnOwnedFoodUsesOneAndAnotherItemOnlyCloses()
    {
        var food = Give("Item5001", 2);
        var property = VoManger.instance.playerVo.property;
        // Hunger is lowered first so the food has room to raise it.
        property.SubHungry(100);
        // Passed an owned ItemVo, the dialog offers Use.
        var dialog = (ItemInfoDialog)CEDialogManger.instance.PopDialog<string, ItemVo>("ItemInfoDialog", "Item5001", food);
        Assert.Equal(Text("Button_Use"), dialog.btnTF.text);

        // Use consumes one of the two, raises hunger to 260 and closes the dialog.
        dialog.OnClickGreenBtn();
        Step();

        Assert.Equal(1, (int)food.num);
        Assert.Equal(260, (int)property.currentHungry);
        Assert.True(dialog == null);
        var plank = Give("Item1001", 1);
        ((ItemInfoDialog)CEDialogManger.instance.PopDialog<string, ItemVo>("ItemInfoDialog", "Item1001", plank)).OnClickGreenBtn();
        Assert.Equal(1, BagNum("Item1001"));
    }
}
