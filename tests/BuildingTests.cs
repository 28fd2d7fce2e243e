/*
 * Drives generated buildings through BuildingSceneHost.Enter and checks both the placed scene
 * objects under SceneRoot/BuildingStart and the BuildingVo that records them. The helpers find
 * placed pieces by the prefabID on their SceneActiveCreateStuffBasic, and turn local positions
 * into floor and tile indices. Pieces are used either directly through Interactive or through Tap,
 * which lets a PlayerHost's tree walk to them for some seconds. Some tests change the shared meta
 * data from MetaSceneGenerate.instance before Enter so generation reads the changed templates.
 * Later visits pass the saved vo back to Enter so the scene is rebuilt from it.
 */
using System.Linq;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BuildingTests : GameTest
{
    /// <summary>
    /// Direct children only, in index order; t.GetChild is used as a method group taking the index.
    /// </summary>
    static Transform[] Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();

    /// <summary>
    /// System.Math.Round rounds a midpoint to the even neighbour, so 2.5 gives 2; positions here
    /// are expected to land near whole numbers.
    /// </summary>
    static int Round(float value) => (int)System.Math.Round(value);

    /// <summary>
    /// Looked up again on each access, so it always reads the scene loaded last rather than a
    /// cached transform from an earlier visit.
    /// </summary>
    static Transform Rooms => GameObject.Find("SceneRoot").transform.Find("BuildingStart");

    /// <summary>
    /// Only direct children of BuildingStart are searched; a child without
    /// SceneActiveCreateStuffBasic gives null through ?. and never matches.
    /// </summary>
    static GameObject[] Placed(string prefabID) => Children(Rooms).Select(t => t.gameObject)
        .Where(g => g.GetComponent<SceneActiveCreateStuffBasic>()?.prefabID == prefabID).ToArray();

    /// <summary>
    /// The null-conditional makes the comparison a nullable bool, so "== true" drops children
    /// without the component instead of throwing.
    /// </summary>
    static GameObject[] AllRooms => Children(Rooms).Select(t => t.gameObject)
        .Where(g => g.GetComponent<SceneActiveCreateStuffBasic>()?.prefabID.StartsWith("Room_") == true).ToArray();

    /// <summary>
    /// Floor index is local y divided by 4.73 and rounded, so a lift at y 4.73 is floor 1; Single
    /// throws when a floor has no lift or more than one.
    /// </summary>
    static SceneLift LiftOnFloor(int floor) => Placed("Room_Lift_1")
        .Single(g => Round(g.transform.localPosition.y / 4.73f) == floor).transform.Find("Stair").GetComponent<SceneLift>();

    /// <summary>
    /// Width in tiles is the third underscore-separated part of the prefabID, so "Room_safe_2"
    /// gives 2 and "Room_Lift_1" gives 1.
    /// </summary>
    static int Size(GameObject room) => int.Parse(room.GetComponent<SceneActiveCreateStuffBasic>().prefabID.Split('_')[2]);

    /// <summary>
    /// Interactive calls in these tests take this bare tagged object as the user, and its position
    /// is what lifts move.
    /// </summary>
    static GameObject Player() => new GameObject("Player") { tag = "GoodGuy" };

    // A tap on the piece reaches the player's tree through its touch notify; the tree walks there and uses it.
    static void Tap(Component piece, PlayerHost host, float seconds = 1)
    {
        // The tap event argument is passed as null; the following Seconds call lets the game run
        // long enough for the walk and the use to finish.
        piece.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
        host.Seconds(seconds);
    }

    [Fact]
    public void J22_FirstVisitGeneratesRandomBuildingWithLiftColumnRoomsDoorsAndZombies()
    {
        // Without a vo, Enter creates a fresh one and adds it to the map list, so this is a first
        // visit and the building is generated.
        var vo = BuildingSceneHost.Enter("Demo");

        Assert.True(vo.isAlreadyGenerate);
        Assert.Equal((3, 2, 3), (vo.tileXNum, vo.tileYNum, vo.enemyValue));
        var lifts = Placed("Room_Lift_1");
        Assert.Equal(2, lifts.Length);
        // Both lifts share one x, so they form a single column across the two floors.
        Assert.Single(lifts.Select(l => l.transform.localPosition.x).Distinct());
        // Every floor is filled exactly: room sizes add up to the width, no two rooms overlap.
        foreach (var floor in AllRooms.GroupBy(r => Round(r.transform.localPosition.y / 4.73f)))
        {
            Assert.Equal(3, floor.Sum(Size));
            // Tile index is local x over 7, rounded; a size-2 room at x 7 covers tiles 1 and 2, so
            // a gap or an overlap breaks the sorted comparison below.
            var tiles = floor.SelectMany(r => Enumerable.Range(Round(r.transform.localPosition.x / 7f), Size(r)));
            Assert.Equal(new[] { 0, 1, 2 }, tiles.OrderBy(x => x));
        }
        // Rooms with local x above 1 do not start at tile 0; the expected door count is one per
        // such room plus two more.
        int innerRooms = AllRooms.Count(r => r.transform.localPosition.x > 1f);
        Assert.Equal(innerRooms + 2, Placed("DoorLeft").Length);
        Assert.Equal(2, Children(Rooms).Count(t => t.name.StartsWith("RoomBlock")));
        // 21 is the width of three 7-unit tiles.
        Assert.Equal(21f, GameObject.Find("SceneRoot").transform.Find("BuildingEnd").position.x, 3);
        Assert.Equal(32f, Find<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>().RightBoundary, 3);
        var zombies = GameObject.Find("SceneRoot").transform.Find("ActorRoot").GetComponentsInChildren<ZombieObjectHolder>();
        Assert.Equal(3, zombies.Length);
        Assert.All(zombies, z => Assert.Contains(z.metaID, new[] { "Z007", "Z008" }));
        // Zombies have not been woken yet, so the active list is expected to hold only the rooms
        // and doors.
        Assert.Equal(AllRooms.Length + Placed("DoorLeft").Length, vo.allActiveCreateStuffList.Count);
        RunSeconds(1.5f);
        // The normal background clip is expected to be playing once 1.5 seconds have run.
        Assert.Same(SoundManger.instance.bgNormal, SoundManger.instance.GetComponent<AudioSource>().clip);
        Assert.DoesNotContain("ERROR", Log);
    }

    [Fact]
    public void J22_BuildingWiderThanTheRoomTemplatesFillsEachFloor()
    {
        var demo = MetaSceneGenerate.instance.GetBuildingInfoByID("Demo");
        // The shared meta template is changed before Enter, so this generation reads a building
        // eight tiles wide and two floors high.
        demo.buildingTemplateList[0].key = "R_8_2";

        var vo = BuildingSceneHost.Enter("Demo");

        Assert.Equal((8, 2), (vo.tileXNum, vo.tileYNum));
        foreach (var floor in AllRooms.GroupBy(r => Round(r.transform.localPosition.y / 4.73f)))
        {
            var tiles = floor.SelectMany(r => Enumerable.Range(Round(r.transform.localPosition.x / 7f), Size(r)));
            // Each of the eight tiles on a floor must be covered by exactly one room.
            Assert.Equal(Enumerable.Range(0, 8), tiles.OrderBy(x => x));
        }
        Assert.DoesNotContain("ERROR", Log);
    }

    [Fact]
    public void J22_TemplateBuildingPlacesItsRoomsLinksItsLiftsAndFillsTheRest()
    {
        var market = MetaSceneGenerate.instance.GetBuildingInfoByID("Market");
        // Only the "Shop" template is kept; Initialize is called again so the meta data is rebuilt
        // from the shortened list before Enter reads it.
        market.buildingTemplateList = market.buildingTemplateList.Where(t => t.key == "Shop").ToArray();
        market.Initialize();
        var player = Player();

        var vo = BuildingSceneHost.Enter("Market");

        Assert.Equal((3, 2, 4), (vo.tileXNum, vo.tileYNum, vo.enemyValue));
        // The safe room is expected on the ground floor at tile 1, which is x 7.
        Assert.Equal(new Vector3(7, 0, 0), Placed("Room_safe_2").Single().transform.localPosition);
        Assert.Equal(new[] { 0f, 0f }, Placed("Room_Lift_1").Select(l => l.transform.localPosition.x));
        // 6 is the full area: three tiles times two floors.
        Assert.Equal(6, AllRooms.Sum(Size));
        // With two floors, using the upper lift moves the player straight to the lower one without
        // a floor dialog.
        LiftOnFloor(1).Interactive(player);
        Assert.Equal(LiftOnFloor(0).transform.position, player.transform.position);
        Assert.True(GameObject.Find("SceneRoot").transform.Find("ActorRoot").childCount >= 2);
    }

    [Fact]
    public void J22_LaterVisitRebuildsFromSavedObjectsAndRelinksLifts()
    {
        var vo = BuildingSceneHost.Enter("Demo");
        // Waking gives each zombie its saved vo, which the edits below and the quit save both
        // need.
        var zombies = BuildingSceneHost.WakeZombies();
        zombies[0].transform.position = new Vector3(5, 0.5f, 0);
        // Zero blood marks this zombie as killed, so it should not come back on the next visit.
        zombies[1].vo.blood = 0;
        string Layout() => string.Join(";", AllRooms.Concat(Placed("DoorLeft"))
            .Select(g => g.name + g.transform.position + g.GetComponent<SceneActiveCreateStuffBasic>().GetUID()).OrderBy(s => s));
        var layout = Layout();
        var emptied = vo.allPassiveCreateStuffList.OfType<ChestVo>().First();
        emptied.isRemoved = true;
        var chests = Object.FindObjectsOfType<SceneChestBox>().Select(c => c.prefabID).OrderBy(s => s).ToList();
        // The emptied chest's prefab is the target recorded in its random-target vo, whose UID is
        // the chest UID plus "_R"; it should not be rebuilt.
        chests.Remove(vo.GetStuffVoByUID<RandomTargetCreateVo>(emptied.UID + "_R").targetPrefabID);
        Placed("DoorLeft")[0].GetComponent<SceneDoorStuff>().Interactive(Player());
        // Opening a door lifts covers, so they are counted after it has had time to act.
        RunSeconds(0.5f);
        int covers = Object.FindObjectsOfType<SceneBlackCover>().Length;
        int active = vo.allActiveCreateStuffList.Count, passive = vo.allPassiveCreateStuffList.Count;
        // Leaving through the exit sign ends the visit, and the next Enter then rebuilds from the
        // vo.
        GameObject.Find("ExitSign").GetComponent<SceneExitSign>().Interactive(Player());

        // Passing the saved vo skips generation and does not add the vo to the map list again.
        BuildingSceneHost.Enter("Demo", vo);
        var again = BuildingSceneHost.WakeZombies();
        Step();

        Assert.Equal(layout, Layout());
        Assert.Equal(2, Children(Rooms).Count(t => t.name.StartsWith("RoomBlock")));
        // Emptied chests, lifted covers and killed zombies stay gone.
        Assert.Equal(chests, Object.FindObjectsOfType<SceneChestBox>().Select(c => c.prefabID).OrderBy(s => s));
        Assert.Equal(covers, Object.FindObjectsOfType<SceneBlackCover>().Length);
        Assert.Equal((active, passive), (vo.allActiveCreateStuffList.Count, vo.allPassiveCreateStuffList.Count));
        Assert.Equal(2, Object.FindObjectsOfType<ZombieObjectHolder>().Length);
        // A destroyed Unity object compares equal to null, so the null check skips a zombie that
        // was removed after waking.
        Assert.Contains(again, z => z != null && z.transform.position == new Vector3(5, 0.5f, 0));
        var player = Player();
        // The rebuilt lifts must be linked again for the ground lift to reach the upper one.
        LiftOnFloor(0).Interactive(player);
        Assert.Equal(LiftOnFloor(1).transform.position, player.transform.position);
    }

    [Fact]
    public void J22b_StreetPlacesZombiesInTheDropAreaForItsEnemyValue()
    {
        // The meta type argument is unused when a vo is given; the street vo itself names the
        // type.
        BuildingSceneHost.Enter(null, new BuildingVo { metaBuildingType = "Street" }, "StreetScene");

        var zombies = Object.FindObjectsOfType<ZombieObjectHolder>();
        // The zombie count is random and may come out as either of two values.
        Assert.Contains(zombies.Length, new[] { 3, 5 });
        Assert.All(zombies, z => Assert.True(z.transform.position.y == 0f && z.transform.position.x >= 2f && z.transform.position.x <= 18f));
        Assert.All(zombies, z => Assert.Equal("ActorRoot", z.transform.parent.name));
        // The street is left by its exit sign at the right end.
        Tap(Find<SceneExitSign>(), new PlayerHost(new Vector3(17, 0, 0)), 2);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J23_ActiveObjectsGetIdsPassiveOnesTheirParentsIdAndZombiesSavePositionsOnQuit()
    {
        var vo = BuildingSceneHost.Enter("Demo");
        var room = AllRooms.First(r => r.name.StartsWith("Room_wood"));
        string roomUID = room.GetComponent<SceneActiveCreateStuffBasic>().GetUID();

        // A room's vo is looked up by the room's UID; the passive pieces it owns use that UID plus
        // a suffix, as the lookups below show.
        Assert.Equal(room.transform.position, vo.GetStuffVoByUID<BuildingStuffVoBasic>(roomUID).posV3);
        Assert.NotEmpty(vo.GetStuffVoByUID<ChestVo>(roomUID + "_Chest").itemVoList);
        Assert.Equal(room.GetComponentInChildren<SceneChestBox>().prefabID,
            vo.GetStuffVoByUID<RandomTargetCreateVo>(roomUID + "_Chest_R").targetPrefabID);
        Assert.IsType<BlackCoverVo>(vo.GetStuffVoByUID<BuildingStuffVoBasic>(roomUID + "_Cover"));
        var zombie = BuildingSceneHost.WakeZombies()[0];
        Assert.Contains(zombie.vo, vo.allActiveCreateStuffList);
        zombie.transform.position = new Vector3(9, 0.5f, 0);
        // Moving the transform alone does not update the vo; it is only copied when the quit
        // notify is broadcast.
        Assert.NotEqual(zombie.transform.position, zombie.vo.posV3);
        CopyEngineFacade.NOTIFY.Broadcast("notify::GameSceneQuit");
        // The broadcast is handled at once, with no step in between, so the saved position matches
        // right away.
        Assert.Equal(zombie.transform.position, zombie.vo.posV3);
    }

    [Fact]
    public void J23_RandomNpcPlaceholderTakesAnUnusedNpcAndRemembersIt()
    {
        var vo = BuildingSceneHost.Enter("NPC");
        var npc = Find<NPCObjectHolder>();
        Assert.Equal(("NPC01", "NPC", true), (npc.metaID, npc.uniqueMarker, npc.isPreRoomZombie));
        var roomUID = npc.transform.parent.GetComponent<SceneActiveCreateStuffBasic>().GetUID();
        Assert.Equal("NPC01", vo.GetStuffVoByUID<RandomTargetCreateVo>(roomUID + "_NPC_R").targetPrefabID);
        // The NPC chosen for the placeholder is remembered game-wide so that other placeholders do
        // not pick it.
        Assert.Equal(new[] { "NPC01" }, VoManger.instance.gameVo.alreadyUsedNpcIDList);

        // On a revisit the saved random-target vo brings back the same NPC.
        BuildingSceneHost.Enter("NPC", vo);
        Assert.Equal("NPC01", Find<NPCObjectHolder>().metaID);
        // Every random NPC is taken: another NPC building falls back to NPC01.
        BuildingSceneHost.Enter("NPC");
        Assert.Equal("NPC01", Find<NPCObjectHolder>().metaID);
        // The fallback does not add a duplicate entry to the used list.
        Assert.Single(VoManger.instance.gameVo.alreadyUsedNpcIDList);
    }

    [Fact]
    public void J31_LiftWithTwoFloorsMovesThePlayerToTheOtherLiftAndRevealsThatRoom()
    {
        BuildingSceneHost.Enter("Demo");
        var upper = LiftOnFloor(1);
        var cover = upper.transform.parent.GetComponentInChildren<SceneBlackCover>();
        // An active first child of the cover means the upper room is still hidden.
        Assert.True(cover.transform.GetChild(0).gameObject.activeSelf);
        // The host starts two units left of the ground lift.
        var host = new PlayerHost(new Vector3(LiftOnFloor(0).transform.position.x - 2, 0, 0));

        Tap(LiftOnFloor(0), host);

        // The walk's last speed carries the player a little past the lift it arrives at.
        Assert.InRange(Vector3.Distance(upper.transform.position, host.player.transform.position), 0, 0.5f);
        // The cover was destroyed; Unity's overloaded == sees that, but Assert.Null would not.
        Assert.True(cover == null);
        Assert.NotNull(LiftOnFloor(0).transform.parent.GetComponentInChildren<SceneBlackCover>());
    }

    [Fact]
    public void J31_LiftWithMoreFloorsAsksForTheFloorAndMovesOnOk()
    {
        // This building has three floors, so its lift asks for a floor instead of moving the
        // player at once.
        BuildingSceneHost.Enter("Hospital");
        var player = Player();
        LiftOnFloor(0).Interactive(player);
        var dialog = Find<ElevatorChoiceFloorDialog>();
        var toggles = dialog.toggleGroup.transform;
        Assert.Equal("当前在1楼", dialog.nowFloorTF.text);
        // Toggles exist only for the building's floors, so the fourth is hidden.
        Assert.Equal(new[] { true, true, true, false }, new[] { "1", "2", "3", "4" }.Select(n => toggles.Find(n).gameObject.activeSelf));
        Assert.True(toggles.Find("1").GetComponent<UnityEngine.UI.Toggle>().isOn);
        // OK on the current floor only closes the dialog.
        dialog.OnClickOkBtn();
        Step();
        // The player stays at the origin where it was created.
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Null(Find<ElevatorChoiceFloorDialog>());

        LiftOnFloor(0).Interactive(player);
        dialog = Find<ElevatorChoiceFloorDialog>();
        // Toggle names count floors from 1, so "3" leads to the lift on floor index 2.
        dialog.toggleGroup.transform.Find("3").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        dialog.OnClickOkBtn();
        RunSeconds(0.5f);

        Assert.Equal(LiftOnFloor(2).transform.position, player.transform.position);
        Assert.Null(LiftOnFloor(2).transform.parent.GetComponentInChildren<SceneBlackCover>());
    }

    [Fact]
    public void J32_DoorOpensClosesAndRevealsTheRoomsOnBothSides()
    {
        var vo = BuildingSceneHost.Enter("Demo");
        var door = Placed("DoorLeft").Select(g => g.GetComponent<SceneDoorStuff>())
            .First(d => d.transform.localPosition.y < 1f && d.transform.localPosition.x > 1f && d.transform.localPosition.x < 20f);
        var doorVo = vo.GetStuffVoByUID<DoorStuffVo>(door.GetUID());
        var collider = door.GetComponent<Collider2D>();
        int covers = Object.FindObjectsOfType<SceneBlackCover>().Length;
        var host = new PlayerHost(door.transform.position + Vector3.left * 3);

        Tap(door, host, 2);
        Assert.True(doorVo.isOpen);
        Assert.False(collider.enabled);
        // Opening the door reveals the rooms on both sides, so two covers go away.
        Assert.Equal(covers - 2, Object.FindObjectsOfType<SceneBlackCover>().Length);

        // A second tap closes the door and makes its collider block again.
        Tap(door, host);
        Assert.False(doorVo.isOpen);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void J32_DoorBreaksUnderHitsAndStaysPassable()
    {
        var vo = BuildingSceneHost.Enter("Demo");
        var door = Placed("DoorLeft").Select(g => g.GetComponent<SceneDoorStuff>()).First(d => d.transform.localPosition.x < 1f);
        var doorVo = vo.GetStuffVoByUID<DoorStuffVo>(door.GetUID());
        var collider = door.GetComponent<Collider2D>();
        int covers = Object.FindObjectsOfType<SceneBlackCover>().Length;

        door.OnReceiveHitInfo(new HitInfoData { attackValue = 60 });
        // Two hits of 60 take blood from 100 to 40 and then to -20, which breaks the door.
        Assert.Equal(40, doorVo.blood);
        Assert.True(collider.enabled);
        door.OnReceiveHitInfo(new HitInfoData { attackValue = 60 });
        RunSeconds(0.5f);
        Assert.Equal(-20, doorVo.blood);
        Assert.False(collider.enabled);
        // Breaking spawns the explosion effect, which is given time to appear before the checks.
        Assert.NotNull(GameObject.Find("DoorExplode(Clone)"));
        // Only one cover is removed when this door breaks.
        Assert.Equal(covers - 1, Object.FindObjectsOfType<SceneBlackCover>().Length);
        // Broken wins over the open flag: closing it again leaves the doorway passable.
        door.Interactive(Player());
        door.Interactive(Player());
        Assert.False(doorVo.isOpen);
        Assert.False(collider.enabled);
    }

    [Fact]
    public void J33_LightSwitchTurnsTheRoomLightOnAndOff()
    {
        var host = new PlayerHost(new Vector3(16, 0, 0));
        var light = Find<SceneLightSwith>();
        var lamp = light.allLightImgArray.Single();
        var lampSprite = lamp.GetComponent<SpriteRenderer>();
        // The switch starts in its off state.
        Assert.Same(light.OffImg, light.GetComponent<SpriteRenderer>().sprite);

        Tap(light, host);
        Assert.Same(light.OnImg, light.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(lamp.OnImg, lampSprite.sprite);
        Assert.True(lamp.lightSource.activeSelf);

        // The second tap turns the light back off, so the same tap toggles.
        Tap(light, host);
        Assert.Same(lamp.OffImg, lampSprite.sprite);
        Assert.False(lamp.lightSource.activeSelf);
    }

    [Fact]
    public void J33_SwitchBrokenAtCreationStaysBrokenOnLaterVisits()
    {
        var meta = MetaSceneGenerate.instance.GetBuildingInfoByID("SafeHouse");
        // A negative value makes the switch break when the building is created.
        meta.openLightPrecent = -1;
        var vo = BuildingSceneHost.Enter("SafeHouse");
        Step();
        Assert.Null(Find<SceneLightSwith>());
        var lamp = Find<GameLightImg>();
        // Even when a lamp is lit directly, its broken sprite stays.
        lamp.Interactive(true);
        Assert.Same(lamp.BrokenImg, lamp.GetComponent<SpriteRenderer>().sprite);

        // The chance is raised before the revisit; the broken switch stays because it is read from
        // the saved vo, not rolled again.
        meta.openLightPrecent = 100;
        BuildingSceneHost.Enter("SafeHouse", vo);
        Step();
        Assert.Null(Find<SceneLightSwith>());
        Assert.Same(lamp.BrokenImg, Find<GameLightImg>().GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void J34_ExitSignRecordsTheDiscoveredRateAnnouncesTheQuitAndOpensTheMap()
    {
        var vo = BuildingSceneHost.Enter("Demo");
        var zombie = BuildingSceneHost.WakeZombies()[0];
        var zombieVo = zombie.vo;
        zombie.transform.position = new Vector3(12, 0.5f, 0);
        var chests = vo.allPassiveCreateStuffList.OfType<ChestVo>().ToList();
        // One chest is marked removed before leaving, and this sets the discovered rate.
        chests[0].isRemoved = true;

        Tap(Find<SceneExitSign>(), new PlayerHost(new Vector3(18, 0, 0)));

        // The rate is 100 divided by the chest count, using integer division, so with three chests
        // one removed gives 33, and a single chest gives 100.
        Assert.Equal(chests.Count == 1 ? 100 : 100 / chests.Count, vo.discoveredRate);
        // Leaving through the sign saves the zombie's moved position to its vo.
        Assert.Equal(new Vector3(12, 0.5f, 0), zombieVo.posV3);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        Assert.Null(Find<SceneExitSign>());
    }

    [Fact]
    public void J52_TurningTheBuildingIntoTheSafeHouseRedecoratesAndPlaysItsMusic()
    {
        // Another building already holds the safe-house flag, and moving the safe house here must
        // clear it.
        var before = new BuildingVo { metaBuildingType = "SafeHouse", isSetAsSafeHouse = true };
        VoManger.instance.mapVo.allBuildingVoList.Add(before);
        var vo = BuildingSceneHost.Enter("SafeHouse");
        var room = Find<SceneSafeHouseRoom>().transform;
        Assert.True(room.Find("Before").gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<SafeHouseFurniture>());

        Find<SceneTurnToSafehouseIcon>().Interactive(Player());
        var dialog = Find<CommonMsgDialog>();
        Assert.Equal(Text("Msg_MoveSafeHouse"), dialog.msgTF.text);
        dialog.OnClickOkBtn();
        // The switch to the safe house is given time to redecorate the room before the checks.
        RunSeconds(0.3f);

        Assert.True(vo.isSetAsSafeHouse);
        Assert.False(before.isSetAsSafeHouse);
        Assert.False(room.Find("Before").gameObject.activeSelf);
        Assert.True(room.Find("After").gameObject.activeSelf);
        Assert.Equal(4, Object.FindObjectsOfType<SafeHouseFurniture>().Length);
        // The safe-house music is only checked after more time has run.
        RunSeconds(2.5f);
        Assert.Same(SoundManger.instance.bgSafeHouse, SoundManger.instance.GetComponent<AudioSource>().clip);

        // The redecorated state is read from the vo on a revisit.
        BuildingSceneHost.Enter("SafeHouse", vo);
        Assert.True(Find<SceneSafeHouseRoom>().transform.Find("After").gameObject.activeSelf);
    }
}
