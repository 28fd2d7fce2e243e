/*
 * Plays the big map through the game's own objects: each test starts or loads a run, enters
 * MapScene, then taps tiles, opens dialogs or lets time run, and checks the scene that follows,
 * the run data and the dialogs shown. StartMap makes a new run on a chosen day, lets a setup
 * callback change it before the scene loads, then loads the map. PlacePlayer puts the player on a
 * tile with no building near it and lifts the fog it needs. Walking tests fix the random street
 * rolls first with SeedStreetRolls, since a rolled hit stops the walk with a street fight.
 */
using System;
using System.IO;
using System.Linq;
using Code.Data.Vo.BlackBoard;
using Code.GUI.Dialogs.BigMap.StartStreetFight;
using CreativeSpore.SuperTilemapEditor;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class BigMapTests : GameTest
{
    /// <summary>
    /// Looked up on every use rather than kept, because loading a save replaces the instance, as
    /// J11 asserts.
    /// </summary>
    private static VoManger Vo => VoManger.instance;
    private static MapVo Map => VoManger.instance.mapVo;
    private static string Scene => SceneManager.GetActiveScene().name;

    // A new run (the new-game data) on the given day, changed by `setup`, then the MapScene as the game enters it.
    private static void StartMap(int day = 0, Action setup = null)
    {
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
        Vo.CreateNewGameData();
        // The run starts six hours into the given day: day 4 gives 4 * 86400 + 6 * 3600 = 367200
        // seconds from the start.
        Vo.gameVo.date.secondFromStart = day * 86400 + 6 * 3600;
        Vo.gameVo.date.Recalculate();
        // Runs after the new-game data exists and before MapScene loads, so whatever it changes
        // (player tile, fog, energy, bosses) is what the scene starts from.
        setup?.Invoke();
        SceneManager.LoadScene("MapScene");
        Step(2);
    }

    // The dialog's close loads LoadingScene to enter a street.
    private static void AssertLoadingAStreet()
    {
        // Closing the dialog leaves the game on LoadingScene with the STREET enter type and a
        // Street building as the one being entered.
        Assert.Equal("LoadingScene", Scene);
        Assert.Equal(BlackBoardVo.LOADING_ENTER_MAIN_SCENE.STREET, Vo.blackBoard.enterSceneType);
        Assert.Equal("Street", Map.currentEnterBuildVo.metaBuildingType);
    }

    // A tile (x, y) with no building from x - 1 to x + 3 on its row or the rows beside it.
    private static (int x, int y) FreeSpot()
    {
        // Walks rows 1 to 18 and columns 1 to 25 and returns the first tile whose window, columns
        // x - 1 to x + 3 and rows y - 1 to y + 1, holds no building; a building at (4, 2) rules
        // out columns 1 to 5 on rows 1 to 3. The window reaches x + 3 because the tests walk the
        // player east as far as that column.
        for (int y = 1; y < 19; y++)
            for (int x = 1; x < 26; x++)
                if (!Map.allBuildingVoList.Any(b => b.x >= x - 1 && b.x <= x + 3 && Math.Abs(b.y - y) <= 1))
                    return (x, y);
        // Reached only when every such window on the map holds a building.
        throw new InvalidOperationException("no free spot on the map");
    }

    private static (int x, int y) PlacePlayer()
    {
        var (x, y) = FreeSpot();
        Map.player.x = x;
        Map.player.y = y;
        // Fogged empty tiles answer a tap with a warning (J14), so the fog is lifted around the
        // start tile and around x + 2, the usual walk target, which also uncovers column x + 3.
        Map.MarkTileAroundNoForgOfWar(x, y);
        Map.MarkTileAroundNoForgOfWar(x + 2, y);
        return (x, y);
    }

    /// <summary>
    /// The first building still under fog that is of the RANDOM_SHOW kind; First throws if the new
    /// map has none.
    /// </summary>
    private static BuildingVo FoggedBuilding() => Map.allBuildingVoList.First(b => Map.isUnderGrayTile(b.x, b.y) &&
        MetaSceneGenerate.instance.GetBuildingInfoByID(b.metaBuildingType).buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.RANDOM_SHOW);

    private static void Tap(int x, int y, GameObject picked = null)
    {
        // The touch is raised at the tile's centre; picked is passed as the object under the
        // touch, and J14 expects such a tap to be ignored.
        EasyTouch.RaiseTouchUpAt(BigMapUtils.GetTileCenterPos(x, y), picked);
        Step();
    }

    // Seeds the random numbers so that the next street rolls (Random.Range(0, 101) <= 10) come out as given.
    private static void SeedStreetRolls(params bool[] hits)
    {
        // Tries seeds 0, 1, 2 and so on, drawing one roll per entry of hits, until every roll
        // matches; a roll hits when Random.Range(0, 101), an integer from 0 to 100, is at most 10,
        // so 11 of its 101 values hit. The matching seed is then set again so the game draws that
        // same sequence, and the loop has no other way out.
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (hits.All(hit => (Random.Range(0, 101) <= 10) == hit))
            {
                Random.InitState(seed);
                return;
            }
        }
    }

    /// <summary>
    /// True while the Blocker child of GUITouchDisable is active, which J18 expects during the boss
    /// show-time pan.
    /// </summary>
    private static bool Blocked => Find<GUITouchDisable>().transform.Find("Blocker").gameObject.activeSelf;

    /// <summary>
    /// True while the path's TargetPos marker is active: shown once a walk is asked for, hidden
    /// when it ends (J16).
    /// </summary>
    private static bool PathShown => Find<BigMapPlayerPathRender>().transform.Find("TargetPos").gameObject.activeSelf;

    [Fact]
    public void J11_ContinueLoadsTheMapWithTheSavedRun()
    {
        // A saved run with the player on a free tile is reloaded through the welcome scene's load
        // button; the map must come back with a new VoManger, the player icon on the saved tile
        // and one building icon per saved building.
        LoadWelcome();
        Vo.CreateNewGameData();
        var (x, y) = PlacePlayer();
        Vo.Save();
        var before = Vo;

        LoadWelcome();
        Find<WelcomeSceneLoadGameBtn>().OnClickLoadGameBtn();
        Step(2);

        Assert.Equal("MapScene", Scene);
        Assert.NotSame(before, Vo);
        Assert.Equal(BigMapUtils.GetTileCenterPos(x, y), Find<BigMapPlayer>().transform.localPosition);
        Assert.Equal(before.mapVo.allBuildingVoList.Count, Object.FindObjectsOfType<BigMapBuildingIconBasic>().Length);
    }

    [Fact]
    public void J12_MapStartBuildsAnIconPerBuildingPlaysTheMapMusicAndSaves()
    {
        StartMap();
        RunSeconds(1.1f);

        var icons = Object.FindObjectsOfType<BigMapBuildingIconBasic>();
        Assert.Equal(Map.allBuildingVoList.Count, icons.Length);
        foreach (var b in Map.allBuildingVoList)
        {
            // Each building is matched to the one icon at its tile centre; Single fails on a
            // missing or doubled icon.
            var icon = icons.Single(i => i.transform.localPosition == BigMapUtils.GetTileCenterPos(b.x, b.y));
            Assert.Equal(Text(b.metaBuildingType + "_Name"), icon.transform.Find("NameTF").GetComponent<TMPro.TextMeshPro>().text);
            // The order is -y, so an icon on a larger row draws behind one on a smaller row.
            Assert.Equal(-b.y, icon.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder);
            // Icons on fogged tiles use the sprite name with _Gray appended.
            var gray = Map.isUnderGrayTile(b.x, b.y) ? "_Gray" : "";
            if (icon is BigMapSafeHouseIcon house)
            {
                var shown = b.isSetAsSafeHouse ? house.fullIcon : house.emptyIcon;
                Assert.True(shown.gameObject.activeSelf);
                Assert.Equal((b.isSetAsSafeHouse ? "SafeHouseFull" : "SafeHouseEmpty") + gray, shown.sprite.name);
            }
            else
            {
                var normal = (BigMapBuildingIcon)icon;
                Assert.Equal("BuildingIcon" + gray, normal.buildingIcon.sprite.name);
                int level = MetaSceneGenerate.instance.GetBuildingInfoByID(b.metaBuildingType).level;
                // Of the star objects, only the one named for the building's level may be active.
                Assert.Equal(new[] { "Star" + level }, normal.starGroupArray.Where(s => s.activeSelf).Select(s => s.name));
            }
        }
        Assert.Contains(icons, i => i is BigMapSafeHouseIcon);
        // The background music source must hold the big-map clip.
        Assert.Same(SoundManger.instance.bgBigMap, SoundManger.instance.GetComponent<AudioSource>().clip);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "game.save")));
    }

    [Fact]
    public void J13_FromDayFourTheMapAsksOnceForAVoteWhoseButtonOpensTheStore()
    {
        // From day 4 a vote dialog is asked for: absent right after the load, present within a
        // second.
        StartMap(day: 4);
        Assert.Null(Find<AskVoteDialog>());
        RunSeconds(1);

        Find<AskVoteDialog>().OnClickGoVoteBtn();
        Step();

        // The go-vote button must have logged a request to open the store page.
        Assert.Contains("OpenURL https://www.taptap.com/app/YOUR_APP_ID", Log);
        Assert.Null(Find<AskVoteDialog>());
        // Loading the map again in the same run must not ask a second time.
        SceneManager.LoadScene("MapScene");
        RunSeconds(1.1f);
        Assert.Null(Find<AskVoteDialog>());
    }

    [Fact]
    public void J13_DayThirtyEndsTheRunInGameOverScene()
    {
        // Day 30 ends the run: within a second the game-over scene is loaded instead of a vote
        // being asked for.
        StartMap(day: 30);
        RunSeconds(1);

        Assert.Equal("GameOverScene", Scene);
        Assert.Null(Find<AskVoteDialog>());
    }

    [Fact]
    public void J14_TapOnABuildingOpensItsInfoDialog()
    {
        StartMap();
        // A fogged building still opens its info dialog; only fogged empty tiles warn, as the next
        // test shows.
        var b = FoggedBuilding();

        Tap(b.x, b.y);

        var dialog = Find<BigMapBuildingInfoDialog>();
        Assert.StartsWith("BigMapBuildingInfoDialog", dialog.name);
        Assert.Equal(Text(b.metaBuildingType + "_Name"), dialog.buildingNameTF.text);
        Assert.Equal(BigMapUtils.GetTileCenterPos(b.x, b.y), Find<BigMapLogicManger>().selectTileFrame.transform.position);
    }

    [Fact]
    public void J14_SafeHousesAndNpcsOpenTheSafeHouseDialog_FogWarns_PickedOrOutsideTapsAreLeft()
    {
        StartMap();
        foreach (var type in new[] { MetaSceneGenerateBuildingInfo.BUILDING_TYPE.SAFE_HOUSE, MetaSceneGenerateBuildingInfo.BUILDING_TYPE.NPC_BUILDING })
        {
            var b = Map.allBuildingVoList.First(v => MetaSceneGenerate.instance.GetBuildingInfoByID(v.metaBuildingType).buildingType == type);
            Tap(b.x, b.y);
            var dialog = Find<BigMapBuildingInfoDialog>();
            // Both kinds are found as BigMapBuildingInfoDialog, so the safe-house dialog is that
            // type or derives from it; only its name tells them apart.
            Assert.StartsWith("BigMapBuildingSafeHouseDialog", dialog.name);
            dialog.Close();
        }

        // The first column on row 0 that is fogged and has no building; First throws if columns 0
        // to 29 hold none.
        var (x, y) = (Enumerable.Range(0, 30).First(i => Map.isUnderGrayTile(i, 0) && Map.GetBuildingVoAt(i, 0) == null), 0);
        // Three taps that must do nothing: the fogged tile with the player object picked, and
        // columns -1 and 30, past the map's sides.
        Tap(x, y, picked: Find<BigMapPlayer>().gameObject);
        Tap(-1, 5);
        Tap(30, 5);
        Assert.Empty(ShownMessages());
        Assert.Null(Find<BigMapBuildingInfoDialog>());

        Tap(x, y);
        // The same tile tapped with nothing picked shows exactly one message, ending with the
        // Error_02 text.
        Assert.EndsWith(Text("Error_02"), Assert.Single(ShownMessages()));
    }

    [Fact]
    public void J15_InfoDialogShowsTheCostOfTheWayAndGoWalksIntoTheBuilding()
    {
        BuildingVo b = null;
        StartMap(setup: () =>
        {
            b = Map.allBuildingVoList.First(v => v.metaBuildingType == "Market");
            // The player stands three columns from the Market on its row, to the west unless that
            // would fall below column 0.
            Map.player.x = b.x + (b.x >= 3 ? -3 : 3);
            Map.player.y = b.y;
            Map.MarkTileNoForgOfWar(b.x, b.y);
            Vo.playerVo.property.currentEnergy = 10;
        });
        CEDialogManger.instance.PopDialog("BigMapBuildingInfoDialog", Find<BigMapLogicManger>(), b);
        var dialog = Find<BigMapBuildingInfoDialog>();

        // Three tiles take 3 hours and cost 15 energy and 15 hunger; only the energy cost is red,
        // where the 10 energy set above is less than 15.
        Assert.Equal("3" + Text("Common_Hour"), dialog.reachTimeTF.text);
        Assert.Equal("<color=red>-15</color>", dialog.energyCostTF.text);
        Assert.Equal("-15", dialog.hungryCostTF.text);
        Assert.Equal(string.Format(Text("Dialog_BuildingInfo_02"), "0%"), dialog.finishPercentTF.text);
        // The first three cost icons are shown and the fourth is hidden.
        Assert.Equal(new[] { true, true, true, false }, dialog.allIconArray.Select(i => i.gameObject.activeSelf));
        Assert.True(dialog.goBtn.interactable);

        // The next two street rolls miss, so the walk reaches the Market without a street fight.
        SeedStreetRolls(false, false);
        dialog.OnClickGoBtn();
        RunSeconds(2.2f);

        Assert.Equal("LoadingScene", Scene);
        Assert.Equal(BlackBoardVo.LOADING_ENTER_MAIN_SCENE.GAME_NORMAL, Vo.blackBoard.enterSceneType);
        Assert.Same(b, Map.currentEnterBuildVo);
        // Spending 15 energy from 10 leaves 0, not -5.
        Assert.Equal(0, (int)Vo.playerVo.property.currentEnergy);
    }

    [Fact]
    public void J15_FogDisablesGo_SafeHouseShowsItsState_ZeroStepsEntersAtOnce()
    {
        StartMap();
        var logic = Find<BigMapLogicManger>();
        var fogged = FoggedBuilding();
        var dialog = (BigMapBuildingInfoDialog)CEDialogManger.instance.PopDialog("BigMapBuildingInfoDialog", logic, fogged);
        // The fogged building's Go button cannot be pressed.
        Assert.False(dialog.goBtn.interactable);
        dialog.Close();

        // A new run has exactly one building set as the safe house; Single fails otherwise.
        var house = Map.allBuildingVoList.Single(v => v.isSetAsSafeHouse);
        // Only the column is moved, and the way is then counted as 0 hours.
        Map.player.x = house.x;
        dialog = (BigMapBuildingInfoDialog)CEDialogManger.instance.PopDialog("BigMapBuildingSafeHouseDialog", logic, house);
        Assert.Equal(Text("Dialog_BuildingInfo_05"), dialog.finishPercentTF.text);
        Assert.Equal("0" + Text("Common_Hour"), dialog.reachTimeTF.text);

        // A 0-hour way enters at once: LoadingScene is current without any time being run.
        dialog.OnClickGoBtn();

        Assert.Equal("LoadingScene", Scene);
        Assert.Same(house, Map.currentEnterBuildVo);
    }

    [Fact]
    public void J16_OneRoundWalksAndCostsEachTileClearsFogThenSaves()
    {
        int x = 0, y = 0;
        StartMap(setup: () => (x, y) = PlacePlayer());
        var property = Vo.playerVo.property;
        // Hunger 7 runs out on the way, so the walk ends with hunger 0.
        property.currentHungry = 7;
        int seconds = Vo.gameVo.date.secondFromStart;
        // One miss, so no street fight stops this two-tile walk.
        SeedStreetRolls(false);

        Tap(x + 2, y);
        // A second tap made as the walk starts does not change its target; the player still ends
        // on (x + 2, y).
        Tap(x, y + 1);
        Assert.True(PathShown);
        RunSeconds(1.5f);

        Assert.Equal((x + 2, y), (Map.player.x, Map.player.y));
        Assert.Equal(BigMapUtils.GetTileCenterPos(x + 2, y), Find<BigMapPlayer>().transform.localPosition);
        Assert.Equal(290, (int)property.currentEnergy);
        Assert.Equal(0, (int)property.currentHungry);
        Assert.Equal(197, (int)property.currentBlood);
        // Two tiles take two hours, 7200 seconds.
        Assert.Equal(seconds + 7200, (int)Vo.gameVo.date.secondFromStart);
        Assert.False(Map.isUnderGrayTile(x + 3, y + 1));
        // The fog tilemap's cell there reads uint.MaxValue, as J17 checks for a tile whose fog is
        // erased.
        Assert.Equal(uint.MaxValue, Find<Tilemap>().GetTileData(x + 3, y + 1));
        Assert.False(PathShown);
        Tap(x + 3, y);
        Assert.True(PathShown);
        // Reloading the save gives the new column, so the round ended with a save.
        VoManger.LoadOrInitNew();
        Assert.Equal(x + 2, Vo.mapVo.player.x);
    }

    [Fact]
    public void J17_RevealingATileErasesItsFogAndUngreysItsIcon()
    {
        StartMap();
        var b = FoggedBuilding();
        var icon = Object.FindObjectsOfType<BigMapBuildingIcon>().Single(i => i.transform.localPosition == BigMapUtils.GetTileCenterPos(b.x, b.y));
        int revealed = Map.noForgOfWarTileList.Count;

        Map.MarkTileNoForgOfWar(b.x, b.y);
        // Marking the same tile twice adds it to the list once.
        Map.MarkTileNoForgOfWar(b.x, b.y);
        // The icon is still grey straight after the marking and changes only after a frame.
        Assert.Equal("BuildingIcon_Gray", icon.buildingIcon.sprite.name);
        Step();

        Assert.Equal(revealed + 1, Map.noForgOfWarTileList.Count);
        Assert.Equal(uint.MaxValue, Find<Tilemap>().GetTileData(b.x, b.y));
        Assert.Equal("BuildingIcon", icon.buildingIcon.sprite.name);
    }

    [Fact]
    public void S20_TilesPastTheMapEdgeStayFogged()
    {
        var map = new MapVo { maxTileX = 30, maxTileY = 20 };

        map.MarkTileAroundNoForgOfWar(29, 19);

        // On a 30 by 20 map, marking around the corner tile (29, 19) keeps only the four tiles
        // around it that lie on the map, with x at most 29 and y at most 19; column 30 stays
        // fogged.
        Assert.Equal(new[] { (28, 18), (28, 19), (29, 18), (29, 19) }, map.noForgOfWarTileList.Select(t => (t.x, t.y)).OrderBy(t => t));
        Assert.True(map.isUnderGrayTile(30, 19));
    }

    [Fact]
    public void J18_BossesJoinFromDayTenAndTwentyWithAShowTimePan()
    {
        // Day 20 brings two bosses, B001 with 500 blood and B002 with 800, whose show-time pan
        // blocks touch.
        StartMap(day: 20);

        var bosses = Object.FindObjectsOfType<BigMapBoss>();
        Assert.Equal(new[] { ("B001", 500), ("B002", 800) }, Map.bossList.Select(b => (b.metaID, (int)b.bossVo.blood)));
        Assert.Equal(2, bosses.Length);
        Assert.True(Blocked);
        RunSeconds(2.5f);
        var middle = (bosses[0].transform.position + bosses[1].transform.position) / 2;
        // After 2.5 seconds the camera sits within 0.2 of the midpoint between the two bosses,
        // with two effects under GUIEffectRoot.
        Assert.InRange(Vector2.Distance(Camera.main.transform.position, middle), 0, 0.2f);
        Assert.Equal(2, GameObject.Find("Canvas/GUIEffectRoot").transform.childCount);
        // Seven more seconds, 9.5 in all, end the pan: touch is free again, the camera is back on
        // the player and every boss is marked as shown.
        RunSeconds(7);
        Assert.False(Blocked);
        Assert.InRange(Vector2.Distance(Camera.main.transform.position, Find<BigMapPlayer>().transform.position), 0, 0.2f);
        Assert.All(Map.bossList, b => Assert.True(b.isPlayedShowTimeCG));
    }

    [Fact]
    public void J18_DeadBossesStayAway_ABossOnThePlayerSleeps_BeforeDayTenNone()
    {
        // Before day 10 no boss is added.
        StartMap(day: 9);
        Assert.Empty(Map.bossList);

        // Day 20 with a dead B001 (blood 0) and a living B002 on the player's tile: only B002 gets
        // a map object, and being on the player it is given 3 sleep rounds.
        StartMap(day: 20, setup: () =>
        {
            Map.bossList.Add(new BigMapActorVo { metaID = "B001", bossVo = new ActorVo { blood = 0 } });
            Map.bossList.Add(new BigMapActorVo { metaID = "B002", x = Map.player.x, y = Map.player.y, bossVo = new ActorVo { blood = 5 } });
        });

        Assert.Equal("B002", Find<BigMapBoss>().Vo.metaID);
        Assert.Single(Object.FindObjectsOfType<BigMapBoss>());
        Assert.Equal(3, Map.bossList[1].bossRemainSleepRoundNum);
    }

    [Fact]
    public void J18_ABossCatchingThePlayerOpensTheChaseDialogWhoseCloseLoadsAStreet()
    {
        int x = 0, y = 0;
        StartMap(day: 10, setup: () =>
        {
            (x, y) = PlacePlayer();
            // The boss starts two tiles east with its show time already played, so no pan holds
            // the walk.
            Map.bossList.Add(new BigMapActorVo { metaID = "B001", x = x + 2, y = y, isPlayedShowTimeCG = true, bossVo = new ActorVo { blood = 500 } });
        });

        // The player steps one tile toward the boss; within 0.6 seconds the boss moves onto that
        // tile and a single chase dialog opens.
        Tap(x + 1, y);
        RunSeconds(0.6f);

        var dialog = Find<BossChaseOnDialog>();
        Assert.Single(Object.FindObjectsOfType<BossChaseOnDialog>());
        Assert.Equal((x + 1, y), (Map.bossList[0].x, Map.bossList[0].y));
        dialog.Close();

        AssertLoadingAStreet();
    }

    [Fact]
    public void J18_AStopDuringTheBossSleepKeepsTheBossWhereItIs()
    {
        int x = 0, y = 0;
        StartMap(day: 10, setup: () =>
        {
            (x, y) = PlacePlayer();
            Map.bossList.Add(new BigMapActorVo { metaID = "B001", x = x + 2, y = y + 1, isPlayedShowTimeCG = true, bossVo = new ActorVo { blood = 500 } });
        });
        // Two sleep rounds left from earlier rounds: the boss waits 0.98 s, then chases one step.
        Map.bossList[0].bossRemainSleepRoundNum = 2;
        // The first street roll hits, so the walk stops in a street fight before the boss leaves
        // its tile, and no chase dialog opens.
        SeedStreetRolls(true);

        Tap(x + 3, y);
        RunSeconds(2);

        Assert.NotNull(Find<StartStreetFightDialog>());
        Assert.Null(Find<BossChaseOnDialog>());
        Assert.Equal((x + 2, y + 1), (Map.bossList[0].x, Map.bossList[0].y));
    }

    [Fact]
    public void J19_AStreetRollWhileWalkingOpensTheStreetFightWhoseCloseLoadsAStreet()
    {
        int x = 0, y = 0;
        StartMap(setup: () => (x, y) = PlacePlayer());
        // The first roll hits: after one tile the walk stops at x + 1 with the street-fight
        // dialog.
        SeedStreetRolls(true);

        Tap(x + 2, y);
        RunSeconds(1.2f);

        Assert.Equal((x + 1, y), (Map.player.x, Map.player.y));
        Find<StartStreetFightDialog>().Close();

        AssertLoadingAStreet();
    }

    [Fact]
    public void J20_DeathOnTheRoadCallsTheDeathHandlerAndEndsTheWalkThere()
    {
        int x = 0, y = 0;
        StartMap(setup: () => (x, y) = PlacePlayer());
        int deaths = 0;
        // Counts each player-died notification sent during the walk.
        CopyEngineFacade.NOTIFY.AddListener("notify::CallToHandlerPlayerDied", () => deaths++);
        // With no hunger and 3 blood the player dies after one tile, so the seeded hit goes
        // unused.
        Vo.playerVo.property.currentHungry = 0;
        Vo.playerVo.property.currentBlood = 3;
        int seconds = Vo.gameVo.date.secondFromStart;
        SeedStreetRolls(true);

        Tap(x + 2, y);
        RunSeconds(2);

        Assert.Equal(1, deaths);
        Assert.Equal((x + 1, y), (Map.player.x, Map.player.y));
        // S07: the dead player gets no hour and no street roll.
        Assert.Equal(seconds, (int)Vo.gameVo.date.secondFromStart);
        Assert.Null(Find<StartStreetFightDialog>());
    }

    [Theory]
    [InlineData(BlackBoardVo.LOADING_ENTER_MAIN_SCENE.GAME_NORMAL, "MainScene")]
    [InlineData(BlackBoardVo.LOADING_ENTER_MAIN_SCENE.STREET, "StreetScene")]
    public void J21_LoadingShowsARandomTipThenEntersTheSceneAfterThreeSeconds(BlackBoardVo.LOADING_ENTER_MAIN_SCENE type, string scene)
    {
        // Only the helper and the enter type are set before LoadingScene; no run or map is
        // started.
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
        Vo.blackBoard.enterSceneType = type;

        SceneManager.LoadScene("LoadingScene");
        // At 2.9 seconds the loading scene still shows one of the five tips LoadingTips_0 to
        // LoadingTips_4 and one image from its array.
        RunSeconds(2.9f);

        var loading = Find<LoadingFacade>();
        Assert.Contains(loading.loadingTipsTF.text, Enumerable.Range(0, 5).Select(i => Text("LoadingTips_" + i)));
        Assert.Contains(loading.loadingImg.sprite, loading.loadingImgArray);
        // Another 0.2 seconds, 3.1 in all, loads the scene chosen by the enter type.
        RunSeconds(0.2f);
        Assert.Equal(scene, Scene);
    }
}
