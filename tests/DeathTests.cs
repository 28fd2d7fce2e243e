/*
 * Drives the end of a run: StartRun loads Welcome and sets up a valid run on a given day at 07:05
 * with 100 max blood and two buildings, the second being the safe house. Die zeroes current blood,
 * broadcasts the player-died notify and steps one frame. Each test then works with the
 * GameLoseDialog or GameOverBtn that follows, and checks coins, boxes, the saved run, the scene
 * and how many dialogs remain.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J59 death, J55 revive, J60 restart, J61 the day-30 ending (and S01).
public class DeathTests : GameTest
{
    private static void StartRun(int day)
    {
        LoadWelcome();
        var vo = VoManger.instance;
        vo.gameVo.isValidData = true;
        // Day 12 gives 12·86400 + 25200 + 300 = 1,062,300 seconds; Recalculate turns this into
        // day, hour and minute.
        vo.gameVo.date.secondFromStart = day * 86400 + 7 * 3600 + 5 * 60;
        vo.gameVo.date.Recalculate();
        vo.playerVo.property.maxBlood = 100;
        vo.mapVo.allBuildingVoList.Add(new BuildingVo { x = 3, y = 4 });
        // This safe house at (7, 2) is where a revive sends the player.
        vo.mapVo.allBuildingVoList.Add(new BuildingVo { x = 7, y = 2, isSetAsSafeHouse = true });
    }

    private static void Die()
    {
        VoManger.instance.playerVo.property.currentBlood = 0;
        // Blood is set to zero first, so handlers of the notify see a dead player.
        CopyEngineFacade.NOTIFY.Broadcast("notify::CallToHandlerPlayerDied");
        Step();
    }

    [Fact]
    public void J59_DeathShowsLoseDialogAndRemovesPlayer()
    {
        StartRun(12);
        SoundManger.instance.SwitchBgMusic(SoundManger.BG.InGameNormal);
        RunSeconds(2.5f);
        var player = GameScenes.AddPlayer(Vector3.zero);

        Die();
        RunSeconds(1.5f);

        var dialog = Find<GameLoseDialog>();
        Assert.NotNull(dialog);
        // The revive cost is 100 coins, which the revive tests below take from the balance.
        Assert.Equal("100", dialog.rebornCostTF.text);
        Assert.True(dialog.rebornBtn.interactable);
        Assert.Equal("X 2", dialog.boxNumTF.text);
        Assert.False(dialog.noBoxMsgTF.activeSelf);
        // The survival text spells day 12, hour 7 and minute 5 as separate digit sprites.
        Assert.Equal("<sprite=\"NumFontA\" index=1><sprite=\"NumFontA\" index=2><sprite=\"NumFontA\" name=\"day\">"
            + "<sprite=\"NumFontA\" index=7><sprite=\"NumFontA\" name=\"hour\">"
            + "<sprite=\"NumFontA\" index=5><sprite=\"NumFontA\" name=\"min\">", dialog.survivalDayTF.text);
        Assert.Null(SoundManger.instance.GetComponent<AudioSource>().clip);
        // A destroyed Unity object compares equal to null, which Assert.Null would not see.
        Assert.True(player == null);
        Assert.Null(PlayerObjectHolder.self);
    }

    [Fact]
    public void J59_BeforeDayFiveNoBoxIsPromised()
    {
        StartRun(4);
        Die();

        var dialog = Find<GameLoseDialog>();
        Assert.True(dialog.noBoxMsgTF.activeSelf);
        Assert.False(dialog.haveBoxRootGo.activeSelf);
    }

    [Fact]
    public void J55_ReviveForCoinsInSafeHouseThenNextDeathShowsDialogAgain()
    {
        StartRun(12);
        VoManger.instance.appVo.coins = 150;
        GameScenes.AddPlayer(Vector3.zero);
        Die();

        Find<GameLoseDialog>().OnClickRebornBtn();
        Step();

        var vo = VoManger.instance;
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        // The revive takes 100 coins from the 150 balance.
        Assert.Equal(50, (int)vo.appVo.coins);
        Assert.Equal(1, vo.gameVo.rebornTime);
        Assert.Equal(100, (int)vo.playerVo.property.currentBlood);
        Assert.Equal(7, vo.mapVo.currentEnterBuildVo.x);
        Assert.Equal((7, 2), (vo.mapVo.player.x, vo.mapVo.player.y));
        Assert.Null(Find<GameLoseDialog>());

        // S01: the revived player's next death still opens the lose dialog, now without a second revive.
        var player = GameScenes.AddPlayer(Vector3.zero);
        Die();
        // After one revive the revive button is disabled.
        Assert.False(Find<GameLoseDialog>().rebornBtn.interactable);
        Assert.True(player == null);
    }

    [Fact]
    public void J55_WithoutCoinsShowsErrorAndStaysDead()
    {
        StartRun(12);
        // One coin short of the revive cost.
        VoManger.instance.appVo.coins = 99;
        Die();

        Find<GameLoseDialog>().OnClickRebornBtn();
        Step();

        Assert.Contains("<color=red>" + Text("Error_05"), ShownMessages());
        Assert.NotNull(Find<GameLoseDialog>());
        Assert.Equal(99, (int)VoManger.instance.appVo.coins);
        Assert.Equal(0, VoManger.instance.gameVo.rebornTime);
    }

    [Fact]
    public void J60_RestartGrantsBoxesSavesEndedRunAndReturnsToWelcome()
    {
        StartRun(12);
        Die();

        Find<GameLoseDialog>().OnClickRestarBtn();
        Step(2);

        Assert.Equal("Welcome", SceneManager.GetActiveScene().name);
        Assert.Contains("gameOver day=12, hour=7, min=5", Log);
        // Welcome has read the save back: the boxes are kept, the run cannot be continued.
        Assert.Equal(2, (int)VoManger.instance.appVo.boxNum);
        Assert.False(VoManger.instance.gameVo.isValidData);
        Assert.False(GameObject.Find("Canvas").transform.Find("LoadGameBtn").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(9, 1)]
    [InlineData(19, 2)]
    [InlineData(49, 3)]
    [InlineData(50, 4)]
    public void J60_BoxesByDayReachedAreTheOnesTheLoseDialogShows(int day, int boxes)
    {
        StartRun(day);
        // boxNum starts at 1 so the check shows that restart adds the granted boxes to it.
        VoManger.instance.appVo.boxNum = 1;
        Die();
        var dialog = Find<GameLoseDialog>();
        // The count text is compared only while its root is active; for zero boxes both sides are
        // null.
        Assert.Equal(boxes > 0 ? "X " + boxes : null, dialog.haveBoxRootGo.activeSelf ? dialog.boxNumTF.text : null);
        dialog.OnClickRestarBtn();
        Step(2);
        Assert.Equal(1 + boxes, (int)VoManger.instance.appVo.boxNum);
    }

    // The lose dialog before the restart or revive came from a death or from the dev button (no death).
    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(true, true)]
    public void S01_DeathAfterRestartOrReviveInSameProcessShowsOneDialog(bool fromDevButton, bool revive)
    {
        StartRun(12);
        VoManger.instance.appVo.coins = 100;
        // The dev button opens the lose dialog without a death.
        if (fromDevButton) new GameObject("Dev").AddComponent<DevCommonBtn>().OpenGameLoseDialog(); else Die();
        var dialog = Find<GameLoseDialog>();
        if (revive) dialog.OnClickRebornBtn(); else dialog.OnClickRestarBtn();
        Step(2);

        Die();

        // Exactly one dialog, so no dialog from the first round is left over.
        Assert.Single(Object.FindObjectsOfType<GameLoseDialog>());
    }

    [Fact]
    public void J61_GameOverButtonEndsRunAndReturnsToWelcome()
    {
        StartRun(30);
        var gameVo = VoManger.instance.gameVo;
        // GameOverScene is loaded directly over the day-30 run that StartRun set up.
        SceneManager.LoadScene("GameOverScene");
        Step();

        Find<GameOverBtn>().OnClickGameOverBtn();
        Step(2);

        Assert.False(gameVo.isValidData);
        Assert.Equal("Welcome", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<LoginVerifyLogic>());
    }
}
