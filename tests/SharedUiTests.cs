/*
 * Play-mode xUnit tests for the shared UI helpers (sound, fly messages, touch lock, common dialog,
 * pooled effects) and for the developer tools. Each test builds the objects it needs, drives the
 * engine with Step or RunSeconds, and then checks the scene and the singletons VoManger.instance,
 * SoundManger.instance and CopyEngineFacade.NOTIFY. Most tests first call LoadWelcome, or
 * SafeHouseHost.Build then Enter, so that those singletons and a Canvas exist. The few helpers
 * read the music source, list the effect players that are still active, take pooled prefab clones,
 * enter cheat codes and build colliders.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J64 sound, J65 fly messages, J66 touch lock, J67 common dialog, J68 pooling and effect helpers.
public class SharedUiTests : GameTest
{
    /// <summary>
    /// Background-music checks read the clip, volume and play state from this source on the sound
    /// manager's object.
    /// </summary>
    private static AudioSource Music => SoundManger.instance.GetComponent<AudioSource>();

    /// <summary>
    /// FindObjectsOfType skips inactive objects. An empty result therefore means every effect
    /// player has been deactivated back into its pool.
    /// </summary>
    private static SoundFxPlayProxy[] PlayingFx() => Object.FindObjectsOfType<SoundFxPlayProxy>();

    /// <summary>
    /// The prefab is loaded from Resources and an instance is taken from its pool. Once an earlier
    /// clone has gone back, the same object can be handed out again.
    /// </summary>
    private static GameObject Clone(string path) => GeneralUtils.CECloneFromPool(Resources.Load<GameObject>(path));

    [Fact]
    public void J64_BackgroundMusicFadesOutThenInWithNewClip()
    {
        LoadWelcome();
        SoundManger.instance.SwitchBgMusic(SoundManger.BG.BigMap);

        // Half a second into the switch, the old music is fading out: the clip is already cleared
        // and the volume sits between 0.1 and 0.9. Two seconds later the new clip is looping at
        // volume 0.6.
        RunSeconds(0.5f);
        Assert.Null(Music.clip);
        Assert.InRange(Music.volume, 0.1f, 0.9f);
        RunSeconds(2f);
        Assert.Same(SoundManger.instance.bgBigMap, Music.clip);
        Assert.True(Music.isPlaying && Music.loop);
        Assert.Equal(0.6f, Music.volume, 3);

        // The same music again is left playing, without a fade.
        SoundManger.instance.SwitchBgMusic(SoundManger.BG.BigMap);
        RunSeconds(0.5f);
        Assert.Equal(0.6f, Music.volume, 3);
    }

    [Fact]
    public void J64_EffectPlaysOnPooledPlayerThatReturnsAfterClip()
    {
        LoadWelcome();
        SoundManger.instance.PlayFX(SoundManger.FX.GUI_Click);
        // The single active player is kept so it can be compared with the one reused later.
        var player = Assert.Single(PlayingFx());

        // Two frames are enough for the click clip's player to go back. FX.NONE plays nothing, and
        // the next effect takes the same pooled player again.
        Step(2);
        Assert.Empty(PlayingFx());
        SoundManger.instance.PlayFX(SoundManger.FX.NONE);
        Assert.Empty(PlayingFx());
        SoundManger.instance.PlayFX(SoundManger.FX.OpenDoor);
        Assert.Same(player, Assert.Single(PlayingFx()));
    }

    [Fact]
    public void J64_EffectProxiesPlayOnEnableAndOnAnimationEventUnlessMuted()
    {
        LoadWelcome();
        var go = new GameObject("Door");
        // The object stays inactive until fx is assigned, so the enable at SetActive(true) plays
        // CloseDoor.
        go.SetActive(false);
        go.AddComponent<SoundFxPlayOnEnable>().fx = SoundManger.FX.CloseDoor;
        var proxy = go.AddComponent<SoundFxAnimatorProxy>();

        go.SetActive(true);
        Assert.Single(PlayingFx());
        Step(2);
        // With isWorking false, an animation-event call plays nothing. Set back to true, the same
        // call plays.
        proxy.isWorking = false;
        proxy.PlaySoundFx(SoundManger.FX.OpenDoor);
        Assert.Empty(PlayingFx());
        proxy.isWorking = true;
        proxy.PlaySoundFx(SoundManger.FX.OpenDoor);
        Assert.Single(PlayingFx());
    }

    [Fact]
    public void J65_ErrorAndFlyMessagesRiseThenHideAndAreReused()
    {
        LoadWelcome();
        // The error message is sent under notify:: and the fly message under notfy::. Each name is
        // used exactly as the listener expects.
        CopyEngineFacade.NOTIFY.Broadcast("notify::UICommonShowErrorMsg", "bad");
        CopyEngineFacade.NOTIFY.Broadcast("notfy::UICommonShowFlyMsg", "good");
        // The error text gets a red colour tag. Sorting by length and reversing puts
        // "<color=red>bad" (14 characters) before "good" (4).
        Assert.Equal(new[] { "<color=red>bad", "good" }, ShownMessages().OrderBy(m => m.Length).Reverse());

        var msg = Find<GUIFlyMsg>();
        // At 0.5 s the message is still rising, between y 10 and 40. By 1.1 s it is hidden and
        // rests at y 50.
        RunSeconds(0.5f);
        Assert.InRange(msg.transform.position.y, 10f, 40f);
        RunSeconds(0.6f);
        Assert.Empty(ShownMessages());
        Assert.Equal(50f, msg.transform.position.y, 3);

        CopyEngineFacade.NOTIFY.Broadcast("notfy::UICommonShowFlyMsg", "again");
        Assert.Equal(new[] { "again" }, ShownMessages());
        // Still only two children under the manager, so "again" reused an earlier message object
        // instead of making a third. It restarts from y 0.
        Assert.Equal(2, Object.FindObjectsOfType<GUIFlyMsgManger>()[0].transform.childCount);
        Assert.Equal(0f, Find<GUIFlyMsg>().transform.position.y, 3);
    }

    [Fact]
    public void J66_BlockerShowsWhileTouchIsDisabled()
    {
        var blocker = new GameObject("Blocker");
        // The blocker is a child of the GUITouchDisable object, which hides it within a frame.
        blocker.transform.SetParent(new GameObject("TouchDisable").AddComponent<GUITouchDisable>().transform);
        Step();
        Assert.False(blocker.activeSelf);

        CopyEngineFacade.NOTIFY.Broadcast("notify::GUIDisableTouch");
        // Two disables followed by a single enable hide the blocker again, so the disables are not
        // counted.
        CopyEngineFacade.NOTIFY.Broadcast("notify::GUIDisableTouch");
        Assert.True(blocker.activeSelf);
        CopyEngineFacade.NOTIFY.Broadcast("notify::GUIEnableTouch");
        Assert.False(blocker.activeSelf);

        // Hidden and shown again, it still hears the notifications.
        blocker.transform.parent.gameObject.SetActive(false);
        blocker.transform.parent.gameObject.SetActive(true);
        CopyEngineFacade.NOTIFY.Broadcast("notify::GUIDisableTouch");
        Assert.True(blocker.activeSelf);
    }

    [Fact]
    public void J67_CommonMsgDialogOkRunsCallbackAndCloseButtonDoesNot()
    {
        LoadWelcome();
        int calls = 0;
        // The message and the OK callback are passed to the dialog, and the returned component is
        // cast to read its fields.
        var dialog = (CommonMsgDialog)CEDialogManger.instance.PopDialog<string, System.Action>("CommonMsgDialog", "sure?", () => calls++);
        Assert.Equal("sure?", dialog.msgTF.text);

        dialog.OnClickOkBtn();
        Step();
        // OK runs the callback once. After a frame the dialog is destroyed, and Unity's == then
        // reports null.
        Assert.Equal(1, calls);
        Assert.True(dialog == null);

        dialog = (CommonMsgDialog)CEDialogManger.instance.PopDialog<string, System.Action>("CommonMsgDialog", "x", () => calls++);
        // The close button shuts the dialog without running the callback, so calls stays at 1.
        dialog.GetComponentInChildren<DialogCloseButton>().OnClickBtn();
        Step();
        Assert.Equal(1, calls);
        Assert.True(dialog == null);
        // OK with a null callback must not throw. The test has no assert here and passes only if
        // the call completes.
        CEDialogManger.instance.PopDialog<string, System.Action>("CommonMsgDialog", "no callback", null).GetComponent<CommonMsgDialog>().OnClickOkBtn();
    }

    [Fact]
    public void J68_HitNumberShowsDamageOrMissThenReturnsToPool()
    {
        LoadWelcome();
        var go = Clone("Prefab/FX/HitNum");
        var text = go.GetComponent<TMPro.TextMeshPro>();
        go.GetComponent<ActorHitNumEffect>().PlayEffect(25, true);
        Assert.Equal("<color=red>- 25</color>", text.text);
        Assert.Equal(0.8f, go.transform.localScale.x, 3);

        RunSeconds(1f);
        Assert.False(go.activeSelf);
        // After one second the effect has deactivated itself, and the pool hands back the same
        // object.
        Assert.Same(go, Clone("Prefab/FX/HitNum"));
        go.GetComponent<ActorHitNumEffect>().PlayEffect(0, false);
        Assert.Equal("<color=white>" + Text("Common_Miss") + "</color>", text.text);

        // Positive numbers stay hidden during their delay, then show and go back to the pool.
        RunSeconds(1f);
        // This clone is the same pooled object, so text still points at its TextMeshPro. With a
        // 0.5 s delay, at 0.4 s the text is set but alpha is 0. At 0.7 s alpha is 1, and a second
        // later the object is back in the pool.
        Clone("Prefab/FX/HitNum").GetComponent<ActorHitNumEffect>().PlayPositiveEffect("+5", 0.5f);
        RunSeconds(0.4f);
        Assert.Equal(("+5", 0f), (text.text, text.alpha));
        RunSeconds(0.3f);
        Assert.Equal(1f, text.alpha);
        RunSeconds(1f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void J68_PooledEffectsGoBackWhenDoneAndPlainOnesAreDestroyed()
    {
        // The blood effect is deactivated into its pool within 1.2 s and carries EZObjectPools'
        // PooledObject.
        var blood = Clone("Prefab/FX/HitBlood");
        RunSeconds(1.2f);
        Assert.False(blood.activeSelf);
        Assert.NotNull(blood.GetComponent<EZObjectPools.PooledObject>());

        var explosion = Clone("Prefab/FX/BlockExplode").GetComponent<CEExplosion2D>();
        var pieces = explosion.GetComponentsInChildren<Rigidbody2D>();
        // Zero gravity and drag 10 keep each piece close to where the blast pushes it. The first
        // two pieces end up more than 0.3 apart on either side, and after 3 s the explosion object
        // is back in the pool.
        foreach (var piece in pieces) { piece.gravityScale = 0; piece.drag = 10; }
        explosion.Explode();
        RunSeconds(3f);
        Assert.False(explosion.gameObject.activeSelf);
        Assert.True(pieces[0].transform.localPosition.x < -0.3f && pieces[1].transform.localPosition.x > 0.3f);

        var plain = new GameObject("Fx").AddComponent<SelfDestoryable>();
        // CallToDestory removes the object within a single frame. InitPhysicBlocker removes itself
        // without a call, by 0.6 s plus a frame.
        plain.CallToDestory();
        var blocker = new GameObject("Blocker").AddComponent<InitPhysicBlocker>();
        Step();
        Assert.True(plain == null);
        RunSeconds(0.6f);
        Assert.True(blocker == null);

        // A body left to come to rest fades out, then is destroyed.
        var shell = new GameObject("Shell");
        // The shell stays inactive until its type is set, so the enable sees PHYISC_2D_SLEEP. Drag
        // 10 brings the 3 units/s slide to rest. At 1.3 s alpha is only partly faded, and by 1.8 s
        // the object is destroyed.
        shell.SetActive(false);
        var body = shell.AddComponent<Rigidbody2D>();
        (body.gravityScale, body.drag, body.velocity) = (0, 10, new Vector2(3, 0));
        shell.AddComponent<SpriteRenderer>();
        shell.AddComponent<SelfDestoryable>().type = SelfDestoryable.TYPE.PHYISC_2D_SLEEP;
        shell.SetActive(true);
        RunSeconds(1.3f);
        Assert.InRange(shell.GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        RunSeconds(0.5f);
        Assert.True(shell == null);

        // A pooled one goes back once: taken again, it is not sent back by fades of its earlier use.
        var template = new GameObject("PooledShell");
        template.SetActive(false);
        template.AddComponent<Rigidbody2D>().gravityScale = 0;
        template.AddComponent<SpriteRenderer>();
        var sleeper = template.AddComponent<SelfDestoryable>();
        (sleeper.type, sleeper.isUseObjectPool) = (SelfDestoryable.TYPE.PHYISC_2D_SLEEP, true);
        // With no velocity the clone is already at rest, so it fades and returns to the pool
        // within 1.1 s. Taken out again, it must stay active 0.3 s later.
        var pooled = template.CECloneFromPool();
        RunSeconds(1.1f);
        Assert.False(pooled.activeSelf);
        Assert.Same(pooled, template.CECloneFromPool());
        RunSeconds(0.3f);
        Assert.True(pooled.activeSelf);
    }

    [Fact]
    public void J68_FollowNodeAndCameraHelpers()
    {
        // The safe-house run and room are built first so the scene has its camera and scene
        // objects.
        SafeHouseHost.Build();
        SafeHouseHost.Enter();
        var actor = new GameObject("Actor");
        var node = new GameObject("Node").AddComponent<ActorFollowNode>();
        node.target = actor.transform;
        actor.transform.position = new Vector3(3, 4, 0);
        // Each frame the node copies its target's position. Once the target is destroyed, the node
        // destroys itself within two frames.
        Step();
        Assert.Equal(new Vector3(3, 4, 0), node.transform.position);
        Object.Destroy(actor);
        Step(2);
        Assert.True(node == null);

        var camera = Camera.main.transform;
        var fx = new GameObject("Rain").AddComponent<CameraFX>();
        var circle = new GameObject("Loading").AddComponent<Image>().gameObject.AddComponent<LoadingLoopCircle>();
        // A grenade made as a throw makes it: its pooled explosion shakes the scene's camera.
        Object.Instantiate(Resources.Load<GameObject>("Prefab/Item/Item3001"));
        // After three frames the CameraFX object is moved under the main camera and its CameraFX
        // component is removed. The loading circle reads 354 degrees, which is -6 wrapped into 0
        // to 360.
        Step(3);
        Assert.Same(camera, fx.transform.parent);
        Assert.Null(fx.GetComponent<CameraFX>());
        Assert.Equal(354f, circle.transform.localRotation.eulerAngles.z, 1);
        // The camera position is sampled before the grenade's explosion, so the shake shows as a
        // moved camera two seconds later.
        var at = camera.position;
        RunSeconds(2);
        Assert.NotEqual(at, camera.position);

        var sizeGo = new GameObject("Cam2");
        sizeGo.SetActive(false);
        // The camera is added while the object is inactive, so CameraAdjustSize adjusts on enable
        // from size 6. With LOCK_HEIGHT it becomes 1242 / 720 × 6 = 10.35.
        sizeGo.AddComponent<Camera>().orthographicSize = 6;
        sizeGo.AddComponent<CameraAdjustSize>().adjustType = CameraAdjustSize.ADJUST_TYPE.LOCK_HEIGHT;
        sizeGo.SetActive(true);
        Assert.Equal(1242f / 720 * 6, sizeGo.GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void J68_DurableProgressColourBandsAndClickFlash()
    {
        var bar = new GameObject("Durable").AddComponent<DurableProgress>();
        bar.progress = bar.gameObject.AddComponent<Image>();
        // Setting value recolours the bar right away: 0.3 is red, 0.5 is still yellow, and 0.51 is
        // green.
        bar.value = 0.3f;
        Assert.Equal(DurableProgress.RED_COLOR, bar.progress.color);
        bar.value = 0.5f;
        Assert.Equal(DurableProgress.YELLOW_COLOR, bar.progress.color);
        bar.value = 0.51f;
        Assert.Equal(DurableProgress.GREEN_COLOR, bar.progress.color);

        var item = new GameObject("Item").AddComponent<ItemClickEffect>();
        var sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
        sprite.transform.SetParent(item.transform);
        // One frame passes first so the click effect has started with its child sprite in place.
        Step();
        item.PlayClickEffect();
        Step();
        // The frame after the click the sprite is darkened (red below 0.6), and by 0.4 s it is
        // back to white.
        Assert.True(sprite.color.r < 0.6f);
        RunSeconds(0.4f);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void J68_LinkItemToChildCarriesWhatEntersItsTrigger()
    {
        var platform = new GameObject("Platform");
        platform.AddComponent<BoxCollider2D>().isTrigger = true;
        platform.AddComponent<LinkItemToChild>();
        var rider = new GameObject("Rider");
        rider.AddComponent<BoxCollider2D>();
        rider.AddComponent<Rigidbody2D>().gravityScale = 0;
        // At x 5, the rider's default one-unit box does not overlap the trigger at the origin, so
        // it stays unparented.
        rider.transform.position = new Vector3(5, 0, 0);
        Step(2);
        Assert.Null(rider.transform.parent);

        rider.transform.position = Vector3.zero;
        Step(2);
        // Moved into the trigger, the rider becomes a child of the platform. Moved out again, it
        // is released.
        Assert.Same(platform.transform, rider.transform.parent);
        rider.transform.position = new Vector3(5, 0, 0);
        Step(2);
        Assert.Null(rider.transform.parent);
    }
}

// J70 developer tools, J71 the rotator example.
public class DevToolsTests : GameTest
{
    /// <summary>
    /// '1' presses P1 and '2' presses P2; any other character presses P3. The code is then
    /// submitted.
    /// </summary>
    private static void Enter(CheatTool cheat, string code)
    {
        foreach (var c in code)
        {
            if (c == '1') cheat.PushP1(); else if (c == '2') cheat.PushP2(); else cheat.PushP3();
        }
        cheat.OnClickCheatBtn();
    }

    [Fact]
    public void J70_CheatCodesGrantWhatTheyNameAndOthersNothing()
    {
        LoadWelcome();
        var vo = VoManger.instance;
        var cheat = new GameObject("Cheat").AddComponent<CheatTool>();
        Step();

        // After these three codes the player has 1000 coins, 1000 diamonds, day 5, and items 1001
        // to 1004 at 10 each.
        Enter(cheat, "311211");
        Enter(cheat, "1213");
        Enter(cheat, "1231");
        Assert.Equal((1000, 1000), ((int)vo.appVo.coins, (int)vo.appVo.diamond));
        Assert.Equal(5, vo.gameVo.date.day);
        Assert.Equal(new[] { "Item1001", "Item1002", "Item1003", "Item1004" }, vo.playerVo.bagList.Select(i => i.metaID));
        Assert.All(vo.playerVo.bagList, i => Assert.Equal(10, (int)i.num));

        vo.playerVo.property.currentBlood = 1;
        // Neither "3121" nor "1" restores blood, so it stays at 1. "11231" fills it to the
        // maximum, and the entered password is cleared afterwards.
        Enter(cheat, "3121");
        Enter(cheat, "1");
        Assert.Equal(1, (int)vo.playerVo.property.currentBlood);
        Enter(cheat, "11231");
        Assert.Equal(vo.playerVo.property.maxBlood, vo.playerVo.property.currentBlood);
        Assert.Equal(string.Empty, cheat.password);

        Enter(cheat, "3213");
        Enter(cheat, "21213");
        var bag = vo.playerVo.bagList;
        // The two codes fill the bag with 4 + 19 + 4 + 7 + 22 = 56 stacks. Items 4019 and 2022
        // come one each, and Item1018 comes 30. Every weapon in the bag has a positive attack in
        // its meta data.
        Assert.Equal(4 + 19 + 4 + 7 + 22, bag.Count);
        Assert.Equal((1, 30, 1), ((int)bag.Find(i => i.metaID == "Item4019").num, (int)bag.Find(i => i.metaID == "Item1018").num, (int)bag.Find(i => i.metaID == "Item2022").num));
        Assert.All(bag.Where(i => i.meta.type == MetaItem.ITEM_TYPE.WEAPON), i => Assert.True(CopyEngineFacade.RES.GetRes<MetaWeaponInfo>("Meta/Weapon/" + i.metaID).attackValue > 0, i.metaID));
    }

    [Fact]
    public void J70_DevButtonsChangeStatsShowMessagesAndOpenDialogs()
    {
        LoadWelcome();
        var go = new GameObject("Dev");
        var property = VoManger.instance.playerVo.property;
        var maxBlood = (int)property.maxBlood;
        // The max-blood button adds 1000 to the maximum and refills current blood to the new
        // maximum.
        go.AddComponent<DevCheatBtn>().OnClickAddMaxBloodBtn();
        Assert.Equal(maxBlood + 1000, (int)property.maxBlood);
        Assert.Equal(property.maxBlood, property.currentBlood);

        var dev = go.AddComponent<DevCommonBtn>();
        dev.FlyErrorMsg();
        // The dev error message uses the same red tag as UICommonShowErrorMsg, with the localized
        // Error_01 text.
        Assert.Contains("<color=red>" + Text("Error_01"), ShownMessages());
        dev.OpenGameLoseDialog();
        Assert.NotNull(Find<GameLoseDialog>());
        dev.OpenFixWorkshopDialog("Bed");
        // The fix dialog's title fills Dialog_FixWorkshop_01 with the localized name of the given
        // workshop.
        Assert.Equal(string.Format(Text("Dialog_FixWorkshop_01"), Text("Bed_Name")), Find<FixWorkshopDialog>().titleTF.text);
        dev.OpenToolWorkshopDialog();
        dev.OpenFoodWorkshopDialog();
        // The tool and food buttons each open a ToolWorkshopDialog, told apart by workshopType.
        Assert.Equal(new[] { "Food", "Tool" }, Object.FindObjectsOfType<ToolWorkshopDialog>().Select(d => d.workshopType).OrderBy(t => t));
        dev.OpenBedWorkshopDialog();
        Assert.NotNull(Find<BedWorkshopDialog>());
        dev.OpenSafeHouseStorageBoxDialog();
        Assert.Single(Object.FindObjectsOfType<ItemSwithDialog>(), d => d.isSafeHouseStorage);
        go.AddComponent<DevOpenTradeDialogBtn>().OpenTradeDialog();
        Assert.NotNull(Find<TradeNPCDialog>());

        int pings = 0;
        CopyEngineFacade.NOTIFY.AddListener("dev::ping", () => pings++);
        // The button broadcasts the given notification name, so the listener added just above runs
        // once.
        go.AddComponent<SendNotifyBtn>().SendNotify("dev::ping");
        Assert.Equal(1, pings);
        go.AddComponent<TestAddBuffIcon>().OnClickAddBuff();
        Assert.True(VoManger.instance.playerVo.HasBuff("Buff001"));
    }

    [Fact]
    public void J70_DevChoiceFloorButtonOpensTheElevatorDialogAtThePlayersFloorOfTheBuilding()
    {
        BuildingSceneHost.Enter("Hospital");
        // The player is placed at this height in the Hospital. The dialog then reports floor 2 in
        // its text and in its single active toggle, with toggles named 1 to 3.
        PlayerObjectHolder.self.transform.position = new Vector3(3.5f, 4.73f + 0.5f, 0);

        new GameObject("Dev").AddComponent<DevOpenDialogBtn>().OpenChoiceFloorDialog();

        var dialog = Find<ElevatorChoiceFloorDialog>();
        Assert.Equal("当前在2楼", dialog.nowFloorTF.text);
        Assert.Equal(new[] { "1", "2", "3" }, dialog.toggleGroup.GetComponentsInChildren<Toggle>().Select(t => t.name));
        Assert.Equal("2", dialog.toggleGroup.ActiveToggles().Single().name);
        // OK closes the dialog within one frame.
        dialog.OnClickOkBtn();
        Step();
        Assert.Null(Find<ElevatorChoiceFloorDialog>());
    }

    [Fact]
    public void J70_DevWelcomeFillsFakeDataAndEntersStory()
    {
        var filler = new GameObject("Fake");
        filler.SetActive(false);
        // With auto-fill off, enabling the filler leaves the bag empty. The welcome button does
        // the filling.
        filler.AddComponent<FillVoMangerWithFakeData>().isAutoFillFakeData = false;
        filler.SetActive(true);
        Assert.Empty(VoManger.instance.playerVo.bagList);

        // The click fills 10 bag items, 200 blood and day 12, places the player in a safe-house
        // building, and loads StoryScene.
        new GameObject("Btn").AddComponent<DevWelcomeBtn>().OnClickWelcomeBtn();

        var vo = VoManger.instance;
        Assert.Equal("StoryScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(10, vo.playerVo.bagList.Count);
        Assert.Equal(200, (int)vo.playerVo.property.currentBlood);
        Assert.Equal(12, vo.gameVo.date.day);
        Assert.True(vo.mapVo.currentEnterBuildVo.isSetAsSafeHouse);
    }

    [Fact]
    public void J70_DevGenerateSceneBuildsTheNamedBuildingAndRebuildsItFromVo()
    {
        // The scene is built by hand: init helper, tagged main camera with ProCamera2D numeric
        // boundaries, and a scene root holding the BuildingStart, ActorRoot and BuildingEnd nodes.
        new GameObject("Init").AddComponent<CopyEngineInitHelper>();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().gameObject.AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>();
        var root = new GameObject("SceneRoot").transform;
        foreach (var name in new[] { "BuildingStart", "ActorRoot", "BuildingEnd" }) new GameObject(name).transform.SetParent(root);
        new GameObject("Fake").AddComponent<FillVoMangerWithFakeData>();
        var dev = new GameObject("Dev").AddComponent<DevGenerateScene>();
        dev.sceneRootTrans = root;
        Step();
        // Each built piece becomes its prefab ID plus local position. Sorting the list lets two
        // builds be compared regardless of order.
        string[] Built() => root.Find("BuildingStart").GetComponentsInChildren<SceneActiveCreateStuffBasic>().Select(s => s.prefabID + s.transform.localPosition).OrderBy(s => s).ToArray();

        dev.buildingID = "PoliceStation";
        // PoliceStation comes out 3 tiles wide and 2 high with lights at 40 percent. It includes a
        // lift room, and every spawned zombie is Z008 or Z009.
        dev.Generate();
        RunSeconds(0.5f);
        var vo = VoManger.instance.mapVo.currentEnterBuildVo;
        Assert.Equal((3, 2, 40), (vo.tileXNum, vo.tileYNum, SceneGeneratorFacade.instance.GetLightWorkingPrecent()));
        var built = Built();
        Assert.Contains(built, s => s.StartsWith("Room_Lift_1"));
        var zombies = root.Find("ActorRoot").GetComponentsInChildren<Code.InGame.GamePlay.Actor.Common.ObjectHolder.ZombieObjectHolder>();
        Assert.NotEmpty(zombies);
        Assert.All(zombies, z => Assert.Contains(z.metaID, new[] { "Z008", "Z009" }));

        // Rebuilding from the stored building data must give the same pieces at the same positions
        // and the same light percentage.
        dev.ReCreateFromVo();
        RunSeconds(0.5f);
        Assert.Equal(built, Built());
        Assert.Equal(40, SceneGeneratorFacade.instance.GetLightWorkingPrecent());
    }

    [Fact]
    public void J70_TestScriptsAndFakeUi()
    {
        var go = new GameObject("Tests");
        go.AddComponent<TestListContain>();
        go.AddComponent<TestNotifyLogic>();
        var zombie = new GameObject("Zombie");
        var add = go.AddComponent<AddZombieBtn>();
        add.ZombiePrefab = zombie;
        add.randomPointArray = new[] { new GameObject("P").transform };
        add.randomPointArray[0].position = new Vector3(2, 1, 0);
        var fake = go.AddComponent<FakeUIFacade>();
        fake.fakeBag = new GameObject("Bag");
        fake.fakeBag.SetActive(false);
        var tabsGo = new GameObject("Tabs");
        tabsGo.SetActive(false); // the tab bar wakes with its toggles, as a scene holds it
        var tabs = tabsGo.AddComponent<CEToggleGroup>();
        new GameObject("EquipBtn").AddComponent<Toggle>().transform.SetParent(tabs.transform);
        tabsGo.SetActive(true);
        var tabTest = go.AddComponent<TestChangeTabbar>();
        tabTest.tabar = tabs;
        new GameObject("TF").AddComponent<TMPro.TextMeshProUGUI>().gameObject.AddComponent<DynamicTFWidth>();
        // The task's shared int is 7. OnUpdate logs that value and returns Success.
        var task = new BehaviorDesigner.Runtime.Tasks.TestLocAction { param = new BehaviorDesigner.Runtime.SharedInt { Value = 7 } };
        Step();
        RunSeconds(0.2f);

        tabTest.OnClickChangeTabbar();
        Assert.Contains("On tab change , new tab is : EquipBtn", Log);
        Assert.Contains("Max: ", Log);
        Assert.Contains("List is contain (1,2): True", Log);
        // Only Notify and ROUND lines are kept. Elements 4 and 5 (the range 4..6) and element 10
        // must hold the texts shown.
        var notices = Log.Split('\n').Where(l => l.Contains("Notify") || l.Contains("ROUND")).ToArray();
        Assert.Equal(new[] { "Receive Normal Notify: 4", "Receive LaterNotify Notify: 0" }, notices[4..6]);
        Assert.Equal("===== NEXT ROUND =====", notices[10]);
        Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, task.OnUpdate());
        Assert.Contains("Value is : 7", Log);
        // The single random point is used, so the clone appears at (2, 1, 0).
        add.OnClickAddZombieBtn();
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Zombie(Clone)" && t.position == new Vector3(2, 1, 0));
        FakeUIFacade.instance.OpenFakeUIByType(FakeUIFacade.FAKE_UI_TYPE.BAG);
        Assert.True(fake.fakeBag.activeSelf);

        go.AddComponent<FakeUILoadMainGame>();
        // After 0.4 s FakeUILoadMainGame has loaded Demo_1.
        RunSeconds(0.4f);
        Assert.Equal("Demo_1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J70_SkillTestDropsZombiesOnTheSideNotBlockedExceptByWalls()
    {
        int layer = LayerMask.NameToLayer("PhysicStaicBlock");
        // A 40-wide floor, an untagged door at x 5, and a wall tagged Wall at x -5, all on the
        // static-block layer.
        Block("Floor", new Vector3(0, -0.8f, 0), new Vector2(40, 1), layer, "Untagged");
        Block("Door", new Vector3(5, 0.5f, 0), new Vector2(0.5f, 2), layer, "Untagged");
        Block("Wall", new Vector3(-5, 0.5f, 0), new Vector2(0.5f, 2), layer, "Wall");
        new GameObject("Player").AddComponent<PlayerObjectHolder>();
        var btn = new GameObject("SkillTest").AddComponent<SkillTestBtn>();
        btn.hitGo = new GameObject("Hit");
        btn.hitGoRootTrans = new GameObject("HitRoot").transform;
        Step();

        // The door's side is passed over and the side blocked only by the Wall is used. Between 5
        // and 7 zombies appear, all at (-10, 0, 0), and one hit object is placed under the hit
        // root.
        btn.OnClickSillTestBtn();

        var zombies = Object.FindObjectsOfType<Code.InGame.GamePlay.Actor.Common.ObjectHolder.ZombieObjectHolder>();
        Assert.InRange(zombies.Length, 5, 7);
        Assert.All(zombies, z => Assert.Equal(new Vector3(-10, 0, 0), z.transform.position));
        Assert.Equal(1, btn.hitGoRootTrans.childCount);
    }

    /// <summary>
    /// Builds a collider of the given size on the given layer and tag. The box has no Rigidbody2D,
    /// so it stays static.
    /// </summary>
    private static void Block(string name, Vector3 pos, Vector2 size, int layer, string tag)
    {
        var go = new GameObject(name) { layer = layer, tag = tag };
        go.transform.position = pos;
        go.AddComponent<BoxCollider2D>().size = size;
    }

    [Fact]
    public void J71_RotatorTurnsAroundYAtItsSpeed()
    {
        var rotator = new GameObject("Rotator").AddComponent<CodeStage.AntiCheat.Examples.ActRotatorExample>();
        rotator.speed = 30;
        // At 30 degrees per second, one second turns the rotator about 30 degrees around y. The
        // check compares to 0 decimal places.
        RunSeconds(1f);
        Assert.Equal(30f, rotator.transform.rotation.eulerAngles.y, 0);
    }
}
