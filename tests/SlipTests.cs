/*
 * Checks five small game behaviours in the safe-house and Welcome scenes. Each one is driven
 * through the dialog, button or component a player or developer would use, and the result is read
 * back from the shared VoManger data.
 */
using UnityEngine;
using Xunit;
using static SafeHouseHost;

// Plain slips of jobs.md §6.1 that no issue names (S12, S14, S24, S25, S27), each seen where its job starts.
public class SlipTests : GameTest
{
    private static GameVo Game => VoManger.instance.gameVo;
    /// <summary>
    /// Night and Dawn are the night and day-break colours handed to ChangeCameraLightByGameTime, so
    /// the expected blends can be built with Color.Lerp.
    /// </summary>
    private static readonly Color Night = new Color(0f, 0f, 0.2f), Dawn = new Color(0.5f, 0.5f, 1f);

    [Fact]
    public void S12_WorkshopRepairSpendsItsMaterialsWithoutUsingThem()
    {
        Build();
        Give("Item1003", 2);
        Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP).Interactive(null);
        Find<FixWorkshopDialog>().OnClickFixBtn();
        Step();

        // The bag held two Item1003 and the repair leaves none, yet the item-use analytics event
        // must stay out of the log.
        Assert.Equal(0, Count("Item1003"));
        Assert.DoesNotContain("CustomEvent useItem", Log);
    }

    [Fact]
    public void S14_DayThirtyEndingSavesSoContinueIsNoLongerOffered()
    {
        LoadWelcome();
        Game.isValidData = true;
        VoManger.instance.Save();

        // A valid run is saved first; ending it from the game-over button must leave the Welcome
        // canvas with LoadGameBtn hidden after two Steps.
        new GameObject("GameOverBtn").AddComponent<GameOverBtn>().OnClickGameOverBtn();
        Step(2);

        Assert.False(GameObject.Find("Canvas").transform.Find("LoadGameBtn").gameObject.activeSelf);
    }

    [Fact]
    public void S24_TheLightBlendsOnThroughTheSecondHalfHour()
    {
        Build();
        var light = new GameObject("Camera").AddComponent<SFRenderer>();
        var byTime = light.gameObject.AddComponent<ChangeCameraLightByGameTime>();
        (byTime.day, byTime.nightFall, byTime.night, byTime.dayBreak) = (Color.white, Color.red, Night, Dawn);

        // The clock starts at 6:00, so adding 14 h 45 m reaches 20:45, where the ambient light is
        // expected to sit halfway from nightfall red to night.
        Game.date.AddSecond(14 * 3600 + 45 * 60);
        Step(2);
        Assert.Equal(Color.Lerp(Color.red, Night, 0.5f), light.ambientLight);
        // Nine more hours give 5:45 the next morning, where the light is expected halfway from
        // dawn to day.
        Game.date.AddSecond(9 * 3600);
        Step();
        Assert.Equal(Color.Lerp(Dawn, Color.white, 0.5f), light.ambientLight);
    }

    [Fact]
    public void S25_TheRestAfterSleepingSurvivesTheSaveRoundTrip()
    {
        Build();
        Game.bedWorkshopLevel = 1;
        Furniture(SafeHouseFurniture.TYPE.BED_WORKSHOP).Interactive(null);
        Find<BedWorkshopDialog>().allSleepCellRender[0].OnClickSleepBtn();
        Step();
        // Sleeping starts Buff001, and its finish time is kept to compare after the save is
        // written and read back.
        int finish = VoManger.instance.playerVo.GetBuffVoByID("Buff001").finishTime;

        VoManger.instance.Save();
        VoManger.LoadOrInitNew();

        // The null-conditional turns a buff lost in the round trip into a failed comparison rather
        // than an exception.
        Assert.Equal(finish, VoManger.instance.playerVo.GetBuffVoByID("Buff001")?.finishTime);
    }

    [Fact]
    public void S27_DevButtonsAddMinutesAndOpenTheChestByItsUID()
    {
        Build();
        var dev = new GameObject("Dev").AddComponent<DevCommonBtn>();
        dev.AddGameTime(30);
        // The dev button's 30 counts as minutes: 6:00 plus 30 minutes is 23400 seconds from the
        // start.
        Assert.Equal(6 * 3600 + 30 * 60, (int)Game.date.secondFromStart);

        var chest = new ChestVo { UID = "1" };
        VoManger.instance.mapVo.currentEnterBuildVo.allPassiveCreateStuffList.Add(chest);
        dev.OpenSearchChestDialog();
        Assert.Same(chest, Find<ItemSwithDialog>().chestVo);
    }
}
