/*
 * Tests for the new-game flow that press the same buttons a player would and then check the
 * dialogs, the saved data and the scene that loads. They use the GameTest helpers: LoadWelcome,
 * Find, Step, Text, ShownMessages and Log. The open helpers build on each other, so each test
 * starts from a fresh Welcome scene with the dialog it needs. The tests share state through
 * VoManger.instance: the player's stock and balances are in appVo, and the chosen tools are in the
 * blackboard's choiceToolSelectMetaIDs. When a test changes stock or balances, it calls Step
 * before clicking, so the dialog has refreshed first.
 */
using System.Linq;
using Code.GUI.Dialogs.ChoiceHero;
using Code.GUI.Dialogs.ChoiceTools;
using Code.GUI.Dialogs.Common;
using Code.GUI.Dialogs.StartGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J05-J10: the new-game menu, the tool choice and purchase, the start of a run and its world map.
public class NewGameTests : GameTest
{
    /// <summary>
    /// Read through VoManger.instance on each use rather than cached, so it always points at the
    /// current data object.
    /// </summary>
    private static AppVo App => VoManger.instance.appVo;
    /// <summary>
    /// This is the live array itself, not a copy. Index is the slot position and null means an
    /// empty slot, so writing into it (as J09 does) picks tools without the dialog.
    /// </summary>
    private static string[] Slots => VoManger.instance.blackBoard.choiceToolSelectMetaIDs;

    private static StartGameDialog OpenStartGameDialog()
    {
        LoadWelcome();
        // The Welcome scene's new-game button is what opens the start dialog that is returned.
        Find<WelcomeSceneNewGameBtn>().OnClickNewGameBtn();
        return Find<StartGameDialog>();
    }

    private static ChoiceToolsDialog OpenToolsDialog()
    {
        OpenStartGameDialog().OnClickChoicItemBtn();
        // One frame runs between the click and the lookup of the tools dialog.
        Step();
        return Find<ChoiceToolsDialog>();
    }

    /// <summary>
    /// Finds the single row whose description starts with the item's localized name. Single throws
    /// when no row matches or when two match, for example when one name is a prefix of another.
    /// </summary>
    private static ChoiceToolsListCellRender Cell(string metaID) =>
        Object.FindObjectsOfType<ChoiceToolsListCellRender>().Single(c => c.descTF.text.StartsWith(Text(metaID + "_Name")));

    /// <summary>
    /// Reads a public int field named "index" by reflection, so T must declare one. Single requires
    /// exactly one live component of T for that slot.
    /// </summary>
    private static T Slot<T>(int index) where T : Component =>
        Object.FindObjectsOfType<T>().Single(c => (int)c.GetType().GetField("index").GetValue(c) == index);

    [Fact]
    public void J05_NewGameButtonOpensStartGameDialogWithEmptySlots()
    {
        var dialog = OpenStartGameDialog();

        Assert.NotNull(dialog);
        // The dialog must be opened under the object named Canvas.
        Assert.Equal("Canvas", dialog.transform.parent.name);
        // Every start-dialog slot still shows its plus sign, meaning nothing has been chosen yet.
        Assert.All(Object.FindObjectsOfType<StartGameItemIcon>(), icon => Assert.True(icon.plusIcon.activeSelf));
    }

    [Fact]
    public void J06_HeroButtonOpensChoiceHeroDialogAndSkillButtonShowsError03()
    {
        var dialog = OpenStartGameDialog();

        dialog.OnClickChoiceActorBtn();
        dialog.OnClickChoiceSkillBtn();

        Assert.NotNull(Find<ChoiceHeroDialog>());
        // A substring match, so the message may carry extra text around the localized Error_03.
        Assert.Contains(ShownMessages(), m => m.Contains(Text("Error_03")));
    }

    [Fact]
    public void J07_EquipAndDemountMoveOneUnitBetweenStockAndSelectedSlot()
    {
        OpenToolsDialog();
        // Two units go into stock so that one can be equipped while one stays behind. Step lets
        // the list show them.
        App.AddItemNum(2, "Item8001");
        Step();

        // Selecting slot 1 first makes the equip fill slot 1 instead of the first slot.
        Slot<ChoiceToolsLeftSideIcon>(1).OnClickItemIcon();
        Step();
        Cell("Item8001").OnClickEquipBtn();
        Step();

        Assert.Equal(new string[] { null, "Item8001", null }, Slots);
        // Equipping takes one unit out of stock: 2 → 1.
        Assert.Equal(1, (int)App.outGameItemVoList.Single(x => x.metaID == "Item8001").num);
        Assert.True(Slot<ChoiceToolsLeftSideIcon>(1).selectFrame.activeSelf);
        Assert.False(Slot<ChoiceToolsLeftSideIcon>(0).selectFrame.activeSelf);
        Assert.True(Slot<ChoiceToolsLeftSideIcon>(1).icon.gameObject.activeSelf);
        Assert.True(Slot<StartGameItemIcon>(1).icon.gameObject.activeSelf);
        // The row's count shows the one unit left in stock.
        Assert.Equal("1", Cell("Item8001").numTF.text);
        Assert.True(Cell("Item8001").demountBtn.activeSelf);

        // Demounting puts the unit back (1 → 2) and clears the slot, so the start dialog's slot 1
        // shows its plus sign again.
        Cell("Item8001").OnClickDemountBtn();
        Step();

        Assert.Null(Slots[1]);
        Assert.Equal(2, (int)App.outGameItemVoList.Single(x => x.metaID == "Item8001").num);
        Assert.True(Slot<StartGameItemIcon>(1).plusIcon.activeSelf);
        Assert.True(Cell("Item8001").equipBtn.activeSelf);
    }

    [Fact]
    public void J07_ToolListHoldsThePrepareItemsInSortOrderAndRowInfoOpensItemInfo()
    {
        var dialog = OpenToolsDialog();

        // Builds the expected rows: items whose isShowInPrepare is not 0, sorted by sortOrder,
        // then turned into localized names.
        var prepare = MetaItemConfig.instance.GetMetaItemList().Where(m => m.isShowInPrepare != 0)
            .OrderBy(m => m.sortOrder).Select(m => Text(m.ID + "_Name")).ToArray();
        // Keeps only the text before the first newline of each row's description, which is the
        // name. Rows are read in child order, so the check also covers their order.
        var rows = Enumerable.Range(0, dialog.listRootTrans.childCount)
            .Select(i => dialog.listRootTrans.GetChild(i).GetComponent<ChoiceToolsListCellRender>().descTF.text.Split('\n')[0]).ToArray();
        Assert.Equal(prepare, rows);

        // A click on a row's icon, not its buttons, opens the item info dialog with an OK button.
        Cell("Item8002").OnClickItemIcon();
        var info = Find<ItemInfoDialog>();
        Assert.Equal(Text("Item8002_Name"), info.itemNameTF.text);
        Assert.Equal(Text("Button_OK"), info.btnTF.text);
    }

    [Fact]
    public void EquipIntoFilledSlotReturnsOldItemAndLastUnitLeavesStockShowingRedZero()
    {
        OpenToolsDialog();
        App.AddItemNum(1, "Item8001");
        App.AddItemNum(1, "Item8002");
        Step();

        // No slot was selected, so the first equip goes to slot 0.
        Cell("Item8001").OnClickEquipBtn();
        Step();
        // Equipping the last unit removes the stock entry entirely instead of leaving a count of
        // 0.
        Assert.DoesNotContain(App.outGameItemVoList, x => x.metaID == "Item8001");
        // The row still shows the empty stock, as a red 0.
        Assert.Equal("<color=red>0", Cell("Item8001").numTF.text);
        Assert.True(Cell("Item8001").demountBtn.activeSelf);

        // Equipping into the filled slot 0 puts Item8001 back into stock (count 1) and uses the
        // single Item8002.
        Cell("Item8002").OnClickEquipBtn();
        Step();
        Assert.Equal("Item8002", Slots[0]);
        Assert.Equal(1, (int)App.outGameItemVoList.Single(x => x.metaID == "Item8001").num);
        Assert.DoesNotContain(App.outGameItemVoList, x => x.metaID == "Item8002");
    }

    [Fact]
    public void J08_BuyingWithCoinsAddsOneUnitAndTakesThePrice()
    {
        OpenToolsDialog();
        App.coins = 100;
        // Step lets the rows refresh after the new balance, so the buy button is shown.
        Step();
        Assert.True(Cell("Item8001").buyBtn.activeSelf);

        Cell("Item8001").OnClickBuyBtn();
        Step();

        // 100 coins before and 0 after, so this one purchase cost exactly 100 coins.
        Assert.Equal(0, (int)App.coins);
        Assert.Equal(1, (int)App.outGameItemVoList.Single(x => x.metaID == "Item8001").num);
        // The coins bar is refreshed as well as the data.
        Assert.Equal("0", Find<OutGameCoinsBar>().coinsNumTF.text);
        Assert.True(Cell("Item8001").equipBtn.activeSelf);
    }

    [Fact]
    public void BuyingWithTooFewCoinsOrDiamondsShowsErrorAndChangesNothing()
    {
        OpenToolsDialog();
        App.coins = 199;
        App.diamond = 9;

        // Both buy clicks run before any frame. With these balances each one must fail, so coins,
        // diamonds and stock all stay as they were.
        Cell("Item8002").OnClickBuyBtn();
        Cell("Item8003").OnClickBuyBtn();
        Step();

        Assert.Equal(199, (int)App.coins);
        Assert.Equal(9, (int)App.diamond);
        Assert.Empty(App.outGameItemVoList);
        Assert.Contains(ShownMessages(), m => m.Contains(Text("Error_05")));
        Assert.Contains(ShownMessages(), m => m.Contains(Text("Error_04")));
        // Item8003's row shows its crash icon after the failed buy.
        Assert.True(Cell("Item8003").crashIcon.activeSelf);
    }

    [Fact]
    public void J09_StartNewGameCreatesTheRunAndPlaysTheStory()
    {
        var dialog = OpenStartGameDialog();
        // Only slots 0 and 2 are filled; slot 1 stays null.
        Slots[0] = "Item8002";
        Slots[2] = "Item8001";

        dialog.OnClickStartNewGameBtn();
        Step();

        Assert.Equal("StoryScene", SceneManager.GetActiveScene().name);
        var vo = VoManger.instance;
        Assert.True(vo.gameVo.isValidData);
        // A new run starts on day 0 at 6:00.
        Assert.Equal((0, 6, 0), (vo.gameVo.date.day, vo.gameVo.date.hour, vo.gameVo.date.min));
        var p = vo.playerVo.property;
        Assert.Equal((200, 300, 300, 100), ((int)p.maxBlood, (int)p.currentEnergy, (int)p.currentHungry, (int)p.maxWeight));
        // The order of the starting bag is checked too, not just its contents.
        Assert.Equal(new[] { "Item4002:1", "Item1016:20", "Item5001:3", "Item5002:2" },
            vo.playerVo.bagList.Select(x => x.metaID + ":" + x.num).ToArray());
        Assert.Equal((30, 20), (vo.mapVo.maxTileX, vo.mapVo.maxTileY));
        Assert.Equal("Tutorial", vo.mapVo.currentEnterBuildVo.metaBuildingType);
        // Starting the run clears all the chosen tool slots.
        Assert.All(vo.blackBoard.choiceToolSelectMetaIDs, Assert.Null);
        // The event skips the empty middle slot and numbers the filled ones in a row: Slots[0]
        // becomes index0 and Slots[2] becomes index1.
        Assert.Contains("CustomEvent gameStart index0=Item8002, index1=Item8001", Log);
    }

    // A whole run through the scenes the start registers, begun behind the refusing licence gate.
    [Fact]
    public void ARunWalksFromWelcomeThroughEverySceneBackToWelcome()
    {
        // The name of the active scene, read again at each call.
        string Scene() => SceneManager.GetActiveScene().name;
        void Refused()
        {
            // The login gate answers the pending requests. Login must be refused and the code-key
            // panel shown.
            AnswerRequests();
            Assert.False(App.isAllowLogin);
            Assert.True(Find<LoginVerifyLogic>().cdKeyPanel.activeSelf);
        }
        LoadWelcome();
        Refused();
        // The Welcome scene builds its out-game widgets even while login is refused.
        Assert.All(new Object[] { Find<BottomBtnGroup>(), Find<TreasureBoxRedDot>(), Find<OutGameCoinsBar>(), Find<BuyMoneyBtn>() }, Assert.NotNull);

        Find<WelcomeSceneNewGameBtn>().OnClickNewGameBtn();
        // The run starts with all tool slots empty.
        Find<StartGameDialog>().OnClickStartNewGameBtn();
        Step();
        Assert.Equal("StoryScene", Scene());
        Find<StorySceneFacade>().OnStoryPlayComplete();
        // Two frames let the scene switch finish before the name is checked.
        Step(2);
        Assert.Equal("TutorialScene", Scene());
        Assert.NotNull(PlayerObjectHolder.self);
        // The exit sign acts on the player to leave the tutorial.
        Find<SceneExitSign>().Interactive(PlayerObjectHolder.self);
        Step(2);
        Assert.Equal("MapScene", Scene());

        // Exactly one building is marked as the start safe house.
        var house = VoManger.instance.mapVo.allBuildingVoList.Single(b => b.isSetAsSafeHouse);
        // A touch-up at that building's tile center, with no touched object, opens its info
        // dialog.
        HedgehogTeam.EasyTouch.EasyTouch.RaiseTouchUpAt(BigMapUtils.GetTileCenterPos(house.x, house.y), null);
        Step();
        Find<BigMapBuildingInfoDialog>().OnClickGoBtn();
        // Five seconds give the trip on the map time to reach the building scene.
        RunSeconds(5);
        Assert.Equal("MainScene", Scene());
        Assert.NotNull(PlayerObjectHolder.self);
        Assert.All(new Object[] { Find<WeaponBtn>(), Find<UseableItemBtn>(), Find<BagBtn>(), Find<SceneUITimeComponent>(), Find<PlayerPropertyProgressBar>() }, Assert.NotNull);
        var date = VoManger.instance.gameVo.date;
        int before = date.secondFromStart;
        RunSeconds(1);
        // One real second moves the game clock forward by 180 seconds.
        Assert.Equal(before + 180, (int)date.secondFromStart);

        // Moves the clock 30 days ahead (2,592,000 seconds). After leaving to the map, one more
        // second ends the run in GameOverScene.
        date.AddSecond(30 * 86400);
        Find<SceneExitSign>().Interactive(PlayerObjectHolder.self);
        Step(2);
        Assert.Equal("MapScene", Scene());
        RunSeconds(1);
        Assert.Equal("GameOverScene", Scene());
        Find<GameOverBtn>().OnClickGameOverBtn();
        Step(2);
        Assert.Equal("Welcome", Scene());
        // Back at Welcome, the login gate refuses again.
        Refused();
    }

    [Fact]
    public void J10_GenerateMapPlacesSafeHousesNpcsSpecialsAndPlayerWithFogCleared()
    {
        for (int seed = 1; seed <= 20; seed++)
        {
            // Seeding each pass makes every one of the 20 generated maps repeatable.
            Random.InitState(seed);
            var map = new GenerateMapVoHelper().GenerateMapVo(3, 2);

            var all = map.allBuildingVoList;
            Assert.Equal((30, 20), (map.maxTileX, map.maxTileY));
            Assert.All(all, b => Assert.True(b.x >= 0 && b.x < 30 && b.y >= 0 && b.y < 20));
            var safeHouses = all.Where(b => b.metaBuildingType == "SafeHouse").ToList();
            // The 30×20 map splits into 10×10 blocks: 3 across and 2 down, 6 blocks in all. Six
            // houses in six different blocks means one per block; for example, a house at (17, 4)
            // is in block (1, 0).
            Assert.Equal(6, safeHouses.Select(b => (b.x / 10, b.y / 10)).Distinct().Count());
            Assert.Equal(6, safeHouses.Count);
            var start = safeHouses.Single(b => b.isSetAsSafeHouse);
            Assert.Equal(2, all.Count(b => b.metaBuildingType == "NPC"));
            var specials = all.Where(b => b.metaBuildingType == "PoliceStation" || b.metaBuildingType == "School").ToList();
            Assert.Equal(new[] { "PoliceStation", "School" }, specials.Select(b => b.metaBuildingType).OrderBy(x => x));
            // The police station and the school both lie in the start house's block.
            Assert.All(specials, b => Assert.Equal((start.x / 10, start.y / 10), (b.x / 10, b.y / 10)));
            Assert.DoesNotContain(all, b => b.metaBuildingType == "SafeRoom" || b.metaBuildingType == "StoryPlace");
            // No two buildings share a tile.
            Assert.Equal(all.Count, all.Select(b => (b.x, b.y)).Distinct().Count());
            // The player stands one tile to the left of the start house.
            Assert.Equal((start.x - 1, start.y), (map.player.x, map.player.y));
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    // The 3×3 areas around the start house and around the player are free of fog.
                    // Together they clear columns start.x−2 to start.x+1.
                    Assert.False(map.isUnderGrayTile(start.x + dx, start.y + dy));
                    Assert.False(map.isUnderGrayTile(map.player.x + dx, map.player.y + dy));
                }
        }
    }

    [Fact]
    public void ShuffleCanLeaveElementsInPlaceAndReachesEveryOrder()
    {
        var seen = new System.Collections.Generic.HashSet<string>();
        var list = new System.Collections.Generic.List<int>();
        // 200 rounds are enough to reach every order.
        for (int i = 0; i < 200; i++)
        {
            var arr = new[] { 1, 2, 3 };
            GeneralUtils.ShuffleArray(arr);
            // The array orders are stored as digit strings such as "231".
            seen.Add(string.Concat(arr));
            list.Clear();
            list.AddRange(new[] { 1, 2 });
            GeneralUtils.ShuffleList(list);
            // The list orders get an "L" prefix so they stay apart from the array orders in the
            // one set.
            seen.Add("L" + string.Concat(list));
        }

        // The set must match exactly: all 6 orders of three and both orders of two. "123" and
        // "L12" show that an element can stay in place.
        Assert.Equal(new[] { "123", "132", "213", "231", "312", "321", "L12", "L21" }, seen.OrderBy(x => x));
    }
}
