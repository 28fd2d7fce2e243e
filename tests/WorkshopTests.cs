/*
 * Drives the safe house's bed, tool and food workshops through their furniture and dialogs. It
 * checks what each action takes from the bag, the player's vitals and the game clock. The
 * constructor builds the safe house before each test. As the expected values show, the clock then
 * starts at 6:00, with 300 energy and 300 hunger. Cells and Cell read the recipe cells of the open
 * tool workshop dialog, so they only work once that dialog is shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SafeHouseHost;

// Safe-house workshops (issue 10): open (J48), repair and upgrade (J49), craft (J50), sleep (J51).
public class WorkshopTests : GameTest
{
    private static PlayerProperty Vitals => VoManger.instance.playerVo.property;
    private static GameVo Game => VoManger.instance.gameVo;

    public WorkshopTests() => Build();

    /// <summary>
    /// Only active cells are returned, so cells kept hidden under the list root are left out.
    /// </summary>
    private static WorkshopCombineItemCellRender[] Cells() => Find<ToolWorkshopDialog>().combineListRoot
        .GetComponentsInChildren<WorkshopCombineItemCellRender>().Where(c => c.gameObject.activeSelf).ToArray();

    /// <summary>
    /// Single throws when no active cell, or more than one, shows the recipe, which fails the test.
    /// </summary>
    private static WorkshopCombineItemCellRender Cell(string metaID) => Cells().Single(c => c.GetCurrentMeta().ID == metaID);

    [Fact]
    public void J48_EachPieceTakesATapAndLevel0OpensTheRepairDialogThenTheWorkshopAndTheLookFollowsTheLevel()
    {
        var bed = Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP);
        var look = bed.GetComponent<SpriteRenderer>();
        // At level 0 the bed shows its first sprite.
        Assert.Same(bed.displaySprites[0], look.sprite);
        // The player host starts at x 6.5 and is moved forward by Frame and Seconds.
        var host = new PlayerHost(new Vector3(6.5f, 0, 0));
        GameScenes.ActionMark();
        // Each tap makes the player's command; the bed's, tapped last, is walked to and opened.
        foreach (var piece in Object.FindObjectsOfType<SafeHouseFurniture>().OrderBy(f => f.type == SafeHouseFurniture.TYPE.BED_WORKSHOP))
        {
            piece.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
            host.Frame();
            Assert.Same(piece, host.Command.searchItem);
        }
        // Three seconds let the player reach the bed; at level 0 it opens the repair dialog.
        host.Seconds(3);
        var fix = Find<FixWorkshopDialog>();
        Assert.Equal(string.Format(Text("Dialog_FixWorkshop_01"), Text("Bed_Name")), fix.titleTF.text);
        Assert.Equal(Text("Bed_FixDesc"), fix.descTF.text);
        fix.Close();

        Game.bedWorkshopLevel = 1;
        // Raising the level and broadcasting plays the repair effect at once, but the old sprite
        // stays until about a second has passed.
        CopyEngineFacade.NOTIFY.Broadcast("notify::WorkshopLevelChange");
        Assert.NotNull(GameObject.Find("RepairFX(Clone)"));
        Assert.Same(bed.displaySprites[0], look.sprite);
        RunSeconds(1.1f);
        Assert.Same(bed.displaySprites[1], look.sprite);

        bed.Interactive(null);
        // At level 1 the bed opens its workshop dialog instead of the repair dialog, with the same
        // sprite as the furniture.
        Assert.Null(Find<FixWorkshopDialog>());
        Assert.Same(look.sprite, Find<BedWorkshopDialog>().icon.sprite);
    }

    [Fact]
    public void J49_RepairThenUpgradeSpendTheNextLevelsItemsEnergyAndTimeAndRaiseTheLevel()
    {
        var bed = Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP);
        // Five Item1003 and three Item1001: the repair uses two Item1003, and the upgrade to level
        // 2 takes the other three plus all the Item1001.
        Give("Item1003", 5);
        Give("Item1001", 3);
        bed.Interactive(null);
        var fix = Find<FixWorkshopDialog>();
        Assert.True(fix.fixBtn.interactable);
        fix.OnClickFixBtn();
        Step();

        Assert.Equal(1, (int)Game.bedWorkshopLevel);
        Assert.Equal(3, Count("Item1003"));
        // Repairing from level 0 to 1 costs 10 of 300 energy and one game hour, 6:00 to 7:00, and
        // shows no message.
        Assert.Equal(290, (int)Vitals.currentEnergy);
        Assert.Equal(7 * 3600, (int)Game.date.secondFromStart);
        Assert.Empty(ShownMessages());

        bed.Interactive(null);
        var dialog = Find<BedWorkshopDialog>();
        Assert.Equal(string.Format(Text("Dialog_WorkShop_02"), Text("Bed_Name"), 1), dialog.workshopTitleTF.text);
        Assert.True(dialog.levelupBtn.interactable);
        dialog.OnClickLevelupBtn();
        Step();

        Assert.Equal(2, (int)Game.bedWorkshopLevel);
        Assert.Equal(0, Count("Item1003") + Count("Item1001"));
        // The upgrade costs 20 more energy (290 to 270) and two more hours (7:00 to 9:00), and
        // shows FlyMsg_01.
        Assert.Equal(270, (int)Vitals.currentEnergy);
        Assert.Equal(9 * 3600, (int)Game.date.secondFromStart);
        Assert.Equal(new[] { Text("FlyMsg_01") }, ShownMessages());
        Assert.Contains("Analytics CustomEvent levelUpWorkshop type=Bed, level=2", Log);
    }

    [Fact]
    public void LevelupIsRefusedWithoutItemsOrEnergyAndHiddenAtTheTopLevel()
    {
        Give("Item1003", 2);
        Vitals.currentEnergy = 5;
        Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP).Interactive(null);
        var fix = Find<FixWorkshopDialog>();
        // With 5 energy against a cost of 10, the cost shows in red and the repair button is off.
        Assert.Equal("<color=red>-10</color>", fix.energyCostTF.text);
        Assert.False(fix.fixBtn.interactable);
        fix.Close();

        Vitals.currentEnergy = 300;
        Game.toolWorkshopLevel = 1;
        Furniture(SafeHouseFurniture.TYPE.TOOL_WORKSHOP).Interactive(null);
        var tool = Find<ToolWorkshopDialog>();
        Assert.False(tool.levelupBtn.interactable);
        // The first upgrade item shows none owned of four needed, in red. The third slot is
        // hidden, so this upgrade uses fewer than three kinds of item.
        Assert.Equal("<color=red>0</color>/4", tool.levelupItemArray[0].label.text);
        Assert.False(tool.levelupItemArray[2].gameObject.activeSelf);
        tool.Close();
        Step();

        Game.foodWorkshopLevel = 2;
        Furniture(SafeHouseFurniture.TYPE.FOOD_WORKSHOP).Interactive(null);
        var food = Find<ToolWorkshopDialog>();
        // At food workshop level 2, the top-level text replaces the upgrade controls.
        Assert.True(food.reachMaxLevelTF.gameObject.activeSelf);
        Assert.False(food.canLevelupGroup.activeSelf);
    }

    [Fact]
    public void J50_CraftingSpendsIngredientsHungerEnergyAndTimeAndAddsTheProduct()
    {
        Game.toolWorkshopLevel = 1;
        Give("Item1001", 3);
        Furniture(SafeHouseFurniture.TYPE.TOOL_WORKSHOP).Interactive(null);
        var cell = Cell("Item4006");
        Assert.True(cell.madeBtn.interactable);

        // Crafting takes time: one second in, the ingredients are still in the bag, and about two
        // seconds in they are spent and the product is added.
        cell.OnClickMadeBtn();
        RunSeconds(1f);
        Assert.Equal(3, Count("Item1001"));
        RunSeconds(1.1f);

        Assert.Equal(0, Count("Item1001"));
        // The crafted Item4006 arrives with 60 durability.
        Assert.Equal(60, (int)VoManger.instance.playerVo.bagList.Single(i => i.metaID == "Item4006").durability);
        // The craft costs 5 hunger and 10 energy, from 300 of each.
        Assert.Equal(295, (int)Vitals.currentHungry);
        Assert.Equal(290, (int)Vitals.currentEnergy);
        Assert.Equal(7 * 3600 + 2 * 180, (int)Game.date.secondFromStart); // an hour of work and two seconds of the scene's clock
        Assert.Equal(new[] { string.Format(Text("FlyMsg_02"), Text("Item4006_Name"), 1) }, ShownMessages());
        Assert.Contains("Analytics CustomEvent combinItem ID=Item4006", Log);
    }

    // Item4006 costs 10 energy and 5 hunger before the game-wide percents.
    [Fact]
    public void CraftButtonAndEnergyCostFollowTheScaledHungerAndEnergyCosts()
    {
        Game.toolWorkshopLevel = 1;
        Give("Item1001", 3);
        // An energy percent of 2 doubles the 10-point energy cost to 20. With 15 energy the button
        // is off and the cost shows in red.
        Game.energyCostPercent = 2;
        Vitals.currentEnergy = 15;
        Furniture(SafeHouseFurniture.TYPE.TOOL_WORKSHOP).Interactive(null);
        Assert.False(Cell("Item4006").madeBtn.interactable);
        Assert.Equal("<color=red>-20</color>", Cell("Item4006").energyCostTF.text);

        // At percent 1 the energy cost is 10, within the 15 left. Hunger at half percent costs 2.5
        // of the base 5, which 3 hunger covers, so the button turns on.
        Game.energyCostPercent = 1;
        Game.hungryCostPercent = 0.5f;
        Vitals.currentHungry = 3;
        Give("Item1001", 1);
        // The cells are read again after a Step, which shows the changed values.
        Step();
        Assert.True(Cell("Item4006").madeBtn.interactable);
        Assert.Equal("-10", Cell("Item4006").energyCostTF.text);
    }

    [Fact]
    public void RecipesFollowTheTabWithLevelAndDiamondLocksAndCostsScaledByPercent()
    {
        Game.toolWorkshopLevel = 1;
        // Halves the costs of this sub-type's recipes.
        Game.weaponSubTypeCostPercent = 0.5f;
        Give("Item1002", 1);
        Furniture(SafeHouseFurniture.TYPE.TOOL_WORKSHOP).Interactive(null);

        // The first tab lists these four recipes in this order, including one still locked by
        // level.
        Assert.Equal(new[] { "Item4001", "Item4004", "Item4006", "Item4012" }, Cells().Select(c => c.GetCurrentMeta().ID));
        var levelLocked = Cell("Item4004");
        // Item4004 needs tool workshop level 2, so its locked text shows and its normal group is
        // hidden.
        Assert.Equal(string.Format(Text("Dialog_WorkShop_03"), 2, Text("Tool_Name")), levelLocked.lockedTF.text);
        Assert.False(levelLocked.normalGroup.activeSelf);
        // With costs halved, one Item1002 meets the need shown as 1/1, and crafting spends it.
        Assert.Equal("1/1", Cell("Item4001").itemCostIconArray[0].label.text);
        Assert.True(Cell("Item4001").madeBtn.interactable);
        Cell("Item4001").OnClickMadeBtn();
        RunSeconds(2.1f);
        Assert.Equal(0, Count("Item1002"));

        // Switching to SubType_2 lists six recipes; they are compared sorted, so their order is
        // not part of the check.
        Find<ToolWorkshopDialog>().tabbar.transform.Find("SubType_2").GetComponent<Toggle>().isOn = true;
        Step();
        Assert.Equal(new[] { "Item1016", "Item2003", "Item3001", "Item3002", "Item3004", "Item3005" },
            Cells().Select(c => c.GetCurrentMeta().ID).OrderBy(id => id));
        // Item3001 is behind a diamond lock, and Item3004 is not.
        Assert.True(Cell("Item3001").diamondLockGroup.activeSelf);
        Assert.False(Cell("Item3004").diamondLockGroup.activeSelf);
    }

    [Fact]
    public void J51_SleepingRestoresBloodAndEnergyCostsHungerAndTimeAndRestsTheBed()
    {
        Game.bedWorkshopLevel = 1;
        // Blood drops by 150 and energy by 300 before sleeping.
        Vitals.SubBlood(150);
        Vitals.SubEnergy(300);
        var bed = Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP);
        bed.Interactive(null);
        var dialog = Find<BedWorkshopDialog>();
        Assert.False(dialog.canNotSleepCover.activeSelf);
        // Row 1 offers eight hours of sleep.
        Assert.Equal(string.Format(Text("Dialog_WorkShop_06"), 8), dialog.allSleepCellRender[1].msg1TF.text);

        dialog.allSleepCellRender[1].OnClickSleepBtn();
        Step();

        // The eight-hour sleep leaves blood at 150 and energy at 300, costs 30 hunger, and moves
        // the clock from 6:00 to 14:00.
        Assert.Equal(150, (int)Vitals.currentBlood);
        Assert.Equal(300, (int)Vitals.currentEnergy);
        Assert.Equal(270, (int)Vitals.currentHungry);
        Assert.Equal(14 * 3600, (int)Game.date.secondFromStart);
        Assert.False(VoManger.instance.playerVo.HasBuff("Buff003"));
        // Buff001 runs out 36000 seconds (ten hours) after waking, and Buff003 must not be
        // present.
        Assert.Equal(14 * 3600 + 36000, VoManger.instance.playerVo.GetBuffVoByID("Buff001").finishTime);
        Assert.Null(Find<BedWorkshopDialog>());
        // Reopened right away, the bed shows the cover that blocks sleeping.
        bed.Interactive(null);
        Assert.True(Find<BedWorkshopDialog>().canNotSleepCover.activeSelf);
    }

    [Fact]
    public void SleepRowsFollowTheBedLevelAndNeedEnoughHunger()
    {
        Game.bedWorkshopLevel = 1;
        // 20 hunger is enough for row 0 but not for row 1, which costs 30 and shows that cost in
        // red.
        Vitals.currentHungry = 20;
        Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP).Interactive(null);
        var cells = Find<BedWorkshopDialog>().allSleepCellRender;
        Assert.True(cells[0].sleepBtn.interactable);
        Assert.False(cells[1].sleepBtn.interactable);
        Assert.Equal("-<color=red>30</color>", cells[1].hungryCostTF.text);
        // Row 2 stays hidden while the bed is at level 1.
        Assert.False(cells[2].normalGroup.activeSelf);

        Game.bedWorkshopLevel = 2;
        // At level 2 and 120 hunger, row 2 is shown and usable once the Step has refreshed the
        // dialog.
        Vitals.AddHungry(100);
        Step();
        Assert.True(cells[2].normalGroup.activeSelf);
        Assert.True(cells[2].sleepBtn.interactable);
    }
}
