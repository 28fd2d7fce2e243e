/*
 * Tests for the player inside a building, driven through PlayerHost. Scene loads Welcome, makes
 * fresh game data, builds the host one unit right of the origin and runs two frames. Tests then
 * make a tap, a button click or a notice, and move time with host.Frame or host.Seconds, which
 * count 60 frames per second. The helpers put items into the player's weapon or usable slots and
 * build bare UI buttons or touch targets. The last tests call single tree tasks directly through
 * host.Task, without the tree's order.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables;
using Code.Data.Vo.Game.BooleanSwitch;
using Code.InGame.GamePlay.Actor.New.Task.Action.Event;
using Code.InGame.GamePlay.Actor.Task.Commonn.Action.Common;
using Code.InGame.GamePlay.Actor.Task.Commonn.Conditional.Common;
using HedgehogTeam.EasyTouch;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ItemDialogsHost;
using CMD = PlayerCommandArgBD.COMMAND_TYPE;
using Status = BehaviorDesigner.Runtime.Tasks.TaskStatus;

// The player in a building: jobs started by a tap, a button or a notice, run through the brain, the command and
// the player's tree (J24–J30, J35–J37, J69).
public class PlayerTests : GameTest
{
    /// <summary>
    /// Read through VoManger.instance on each use, so after CreateNewGameData it is the new run's
    /// player.
    /// </summary>
    static PlayerVo Vo => VoManger.instance.playerVo;

    /// <summary>
    /// Game data must exist before the host is built, because the host enters a building itself
    /// when no player is present. Two frames let the brain give out its first command.
    /// </summary>
    static PlayerHost Scene()
    {
        LoadWelcome();
        VoManger.instance.CreateNewGameData();
        var host = new PlayerHost(Vector3.right);
        host.Frame(2);
        return host;
    }

    /// <summary>
    /// The name defaults to the type name. Tests pass a name when lookups go by child name, such as
    /// TextTF.
    /// </summary>
    static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Only wears the item in the slot. The test chooses the selected weapon separately.
    /// </summary>
    static ItemVo Wear(string id, int slot)
    {
        var vo = Give(id, 1);
        vo.isWear = true;
        Vo.weaponList[slot] = vo;
        return vo;
    }

    /// <summary>
    /// The button is made bare, so the images and the select frame it touches are made here.
    /// </summary>
    static WeaponBtn WeaponButton(int index, bool isFist = false)
    {
        var button = Make<WeaponBtn>();
        (button.weaponIndex, button.isFist, button.icon, button.durableCover) = (index, isFist, Make<Image>(), Make<Image>());
        button.selectFrame = new GameObject("SelectFrame");
        return button;
    }

    /// <summary>
    /// Puts the item, worn, into usable slot index, and builds a button bound to that slot with its
    /// cooldown cover, icon and count text.
    /// </summary>
    static UseableItemBtn ItemButton(ItemVo vo, int index = 0)
    {
        vo.isWear = true;
        Vo.useableItemList[index] = vo;
        var button = Make<UseableItemBtn>();
        (button.itemIndex, button.cdCover, button.icon, button.numTF) = (index, Make<Image>(), Make<Image>(), Make<CETextField>());
        return button;
    }

    /// <summary>
    /// Gives any object a touch notifier that points at itself, so tests can call its tap handlers
    /// directly.
    /// </summary>
    static GameObjectTouchNotify Touch(Component target)
    {
        var touch = target.gameObject.AddComponent<GameObjectTouchNotify>();
        touch.target = target.gameObject;
        return touch;
    }

    /// <summary>
    /// Places the chest prefab on the floor (y = 0) at x.
    /// </summary>
    static GameObject Chest(float x) =>
        Object.Instantiate(Resources.Load<GameObject>("Prefab/Scene/Chest_Box1"), new Vector3(x, 0, 0), Quaternion.identity);

    /// <summary>
    /// The texts of every active floating number, such as damage or gains.
    /// </summary>
    static string[] HitTexts() => Object.FindObjectsOfType<ActorHitNumEffect>().Select(e => e.GetComponent<TextMeshPro>().text).ToArray();

    [Fact]
    public void J24_FloorTapWalksThePlayerToThePointAndMovesTheMark()
    {
        var host = Scene();
        var mark = GameScenes.ActionMark();
        // A Step lets the new action mark set itself up before the tap.
        Step();

        // A null object means the floor was tapped.
        EasyTouch.RaiseTouchUpAt(new Vector3(4, 0.5f, 0), null);
        host.Frame();

        Assert.Equal(CMD.MOVE, host.Command.commandType);
        Assert.Equal(4, mark.itemMark.transform.position.x, 3);
        Assert.True(mark.itemMark.activeSelf);
        // 180 frames, enough to walk from x = 1 to x = 4.
        host.Seconds(3);
        Assert.InRange(host.player.transform.position.x, 3.6f, 4.4f);
        // The camera follows the player, to one decimal place.
        Assert.Equal(host.player.transform.position.x, Camera.main.transform.position.x, 1);
        Assert.False(host.holder.IsMoveActorBySpeed);
        Assert.False(mark.itemMark.activeSelf);
    }

    [Fact]
    public void Move_TapOnAnObjectIsLeftToItsHandlerAndAWallStopsTheWalk()
    {
        var host = Scene();
        // A tap on an object named Chest does not make a walk: the command stays idle.
        EasyTouch.RaiseTouchUpAt(new Vector3(4, 0.5f, 0), new GameObject("Chest"));
        host.Frame();
        Assert.Equal(CMD.IDEL, host.Command.commandType);

        // The closed door at 14.234 into the building's last room stops the walk.
        EasyTouch.RaiseTouchUpAt(new Vector3(16, 0.5f, 0), new GameObject("ZombieDropArea"));
        // Walk fails facing the wall, so the player stops short of the door and the command drops
        // back to idle.
        host.Seconds(6);

        Assert.InRange(host.player.transform.position.x, 13.2f, 14f);
        Assert.Equal(CMD.IDEL, host.Command.commandType);
    }

    [Fact]
    public void J25_TapOnAChestWalksThereSearchesAndOpensTheChestDialog()
    {
        var host = Scene();
        var mark = GameScenes.ActionMark();
        var chest = Chest(3);
        Step();

        chest.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
        // Time for the walk from x = 1 to the chest and the start of the search.
        host.Seconds(2);

        Assert.Equal(CMD.EXPLORE, host.Command.commandType);
        Assert.InRange(host.player.transform.position.x, 2f, 3f);
        // The mark sits on the chest's IconMark child.
        Assert.Equal(chest.transform.Find("IconMark").position, mark.itemMark.transform.position);
        Assert.True(mark.itemMark.activeSelf);
        // The chest dialog waits for the search animation to end.
        Assert.Null(Find<ItemSwithDialog>());
        // The search animation ends: the animator's state behaviour tells the tree.
        host.searchState.OnStateExit(null, default, 0);
        // In the first frame SEARCH_FINISH is seen and the search runs, which opens the dialog.
        // The command then goes back to idle.
        host.Frame(2);

        Assert.NotNull(Find<ItemSwithDialog>());
        Assert.Equal(CMD.IDEL, host.Command.commandType);
        Assert.False(mark.itemMark.activeSelf);
    }

    [Fact]
    public void Search_TheLoadingBarFillsAndAHitBreaksTheSearchOff()
    {
        var host = Scene();
        var chest = Chest(3);
        Step();
        chest.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
        host.Seconds(1.5f);
        // The tree's search branch sends START_PLAY_SEARCH_LOADING as a notice: the follow node's bar fills.
        var bar = host.holder.followNode.transform.Find("SearchLoadingBar/Progress");
        Assert.True(bar.gameObject.activeSelf);
        // The bar is partly filled: neither empty nor full.
        Assert.InRange(bar.localScale.x, 0.01f, 0.9f);

        Random.InitState(1); // no heavy hit (BEATEN would abort the branch without the quit)
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 5 });
        // The light hit makes BeatenThenBreak fail, so the search ends through its quit event and
        // the bar hides.
        host.Frame();
        Assert.False(bar.gameObject.activeSelf);
        host.searchState.OnStateExit(null, default, 0);
        // The animation ending later no longer opens the chest, because the search was given up.
        host.Frame(2);

        Assert.Null(Find<ItemSwithDialog>());
        Assert.Equal(CMD.IDEL, host.Command.commandType);
    }

    [Fact]
    public void Search_ASearchCutOffByAnotherListensOnceForTheHit()
    {
        var host = Scene();
        var first = Chest(3);
        var second = Chest(5);
        Step();
        first.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
        host.Seconds(1.5f);
        // The second tap cuts the first search off without its quit; the second search starts there.
        second.GetComponent<GameObjectTouchNotify>().OnTapExploreItem(null);
        host.Seconds(1.5f);
        // The player has moved on to the second chest at x = 5.
        Assert.InRange(host.player.transform.position.x, 4f, 5f);

        Random.InitState(1); // no heavy hit (BEATEN would abort the branch without the quit)
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 5 });

        // Only one line reacts to the hit, so the cut-off first search does not also respond.
        Assert.Single(Log.Split('\n'), l => l.Contains("Receive hit info during search"));
    }

    [Fact]
    public void J27_TapOnAnEnemyWalksIntoRangeAndHitsItWithTheMeleeWeaponUntilItDies()
    {
        var host = Scene();
        var pipe = Wear("Item4001", 0);
        Vo.selectWeaponIndex = 0;
        var zombie = ActorSceneHost.Spawn("Z007", 4);
        // The zombie's own holder, used to check its death.
        var holder = ActorSceneHost.Tree(zombie).brain.objectHolder;
        var hits = new System.Collections.Generic.List<HitInfoData>();
        // Records every hit the zombie's tree receives.
        zombie.GetComponent<BehaviorTree>().RegisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), hits.Add);
        var mark = GameScenes.ActionMark();

        zombie.GetComponent<GameObjectTouchNotify>().OnTapOnEnemey(null);
        // After two seconds the attack has begun, and the enemy mark sits on the zombie's
        // actionMarkPH.
        host.Seconds(2);
        Assert.True(mark.enemyMark.activeSelf);
        Assert.Equal(zombie.transform.Find("actionMarkPH").position, mark.enemyMark.transform.position);
        host.Seconds(6);

        Assert.True(holder.IsDead());
        // The player stops about one unit short of the zombie at x = 4, which is the pipe's reach.
        Assert.InRange(host.player.transform.position.x, 2.8f, 3.2f);
        Assert.All(hits, h => Assert.Contains(h.attackValue, new[] { 0, 12, 18 }));
        // Durability falls by one for every recorded hit, including those of value 0. For example,
        // 6 hits leave 44.
        Assert.Equal(50 - hits.Count, pipe.durability);
        Assert.Equal(CMD.IDEL, host.Command.commandType);
        Assert.False(mark.enemyMark.activeSelf);
    }

    [Fact]
    public void J27_GunFiresPooledBulletsThatSpendAmmoAndStopsWithoutAmmo()
    {
        var host = Scene();
        var gun = Wear("Item4002", 0);
        Vo.selectWeaponIndex = 0;
        Give("Item1016", 2);
        // The notice makes the player load the newly worn gun before the attack.
        CopyEngineFacade.NOTIFY.Broadcast("notify::UseWeaponChange");
        host.Frame();
        var enemy = Dummy.At(4);
        // This much blood keeps the target alive, so only the lack of ammo can stop the attack.
        enemy.blood = 1000;

        Touch(enemy).OnTapNPC(null);
        host.Seconds(4);

        // Two bullets in the bag give exactly two hits.
        Assert.Equal(2, enemy.hits.Count);
        Assert.Equal(0, Vo.GetBagNoDurabilityItemNumByMetaID("Item1016"));
        Assert.Equal(98, gun.durability);
        // FindObjectsOfType skips inactive objects, so this shows that no bullet is still in
        // flight.
        Assert.Empty(Object.FindObjectsOfType<GunBullet>());
        Assert.Equal(CMD.IDEL, host.Command.commandType);

        // A target destroyed while the bullet flies takes no hit, and the bullet goes back to the pool.
        Give("Item1016", 1);
        var gone = Dummy.At(4);
        Touch(gone).OnTapNPC(null);
        // Runs frames until a bullet is active, up to 600 frames (ten seconds).
        for (int i = 0; i < 600 && Find<GunBullet>() == null; i++) host.Frame();
        Object.Destroy(gone.gameObject);
        host.Seconds(1);
        Assert.Empty(gone.hits);
        Assert.Empty(Object.FindObjectsOfType<GunBullet>());
    }

    [Fact]
    public void Attack_HitMissAndCriticalFollowTheWeaponRatesAndEnergy()
    {
        var host = Scene();
        var enemy = Dummy.At(0.5f);
        // The strike task is run on its own, outside the tree, against the command set below.
        var strike = host.Task<PlayerAttackTargetBD>();
        var meta = ScriptableObject.CreateInstance<MetaWeaponInfo>();
        meta.attackValue = 7;
        host.holder.CurrentCommand = new PlayerCommandArgBD { weaponMeta = meta, currentAttackTarget = enemy.gameObject };

        // The four strikes are expected to give 10 (critical), then 7, then 0 once missRate is 0,
        // and 0 again with missRate 0.5 and no energy.
        meta.missRate = meta.criticalRate = 1;
        strike.OnUpdate();
        meta.criticalRate = -1;
        strike.OnUpdate();
        meta.missRate = 0;
        strike.OnUpdate();
        meta.missRate = 0.5f;
        Vo.property.currentEnergy = 0;
        strike.OnUpdate();

        Assert.Equal(new[] { 10, 7, 0, 0 }, enemy.hits.Select(h => h.attackValue));
        Assert.Equal(new[] { true, false, false, false }, enemy.hits.Select(h => h.isCriticalHit));
    }

    [Fact]
    public void J28_ThrowButtonThrowsTheGrenadeWhichBlastsTheBadGuysInRange()
    {
        var host = Scene();
        var button = ItemButton(Give("Item3001", 2));
        var near = Dummy.At(11);
        var far = Dummy.At(14);
        Step();

        // The second click lands during the cooldown and uses nothing, so the count goes from 2 to
        // 1.
        button.OnClickUseItemBtn();
        button.OnClickUseItemBtn();
        host.Frame();

        var grenade = Find<Grenade>();
        var body = grenade.GetComponent<Rigidbody2D>();
        // The launch angle is taken from the velocity: between 58° and 61° above horizontal.
        Assert.InRange(System.MathF.Atan2(body.velocity.y, body.velocity.x) * Mathf.Rad2Deg, 58f, 61f);
        Assert.Equal(1, (int)Vo.useableItemList[0].num);
        Assert.True(button.cdCover.fillAmount > 0.9f);
        // It lands beside the near one.
        body.velocity = Vector2.zero;
        // Being kinematic stops physics moving the grenade from where the test puts it.
        body.isKinematic = true;
        grenade.transform.position = new Vector3(10, 0.5f, 0);
        host.Seconds(2);

        // The near dummy, one unit from the blast at x = 10, takes 40 once. The far one at x = 14
        // takes nothing.
        Assert.Equal(new[] { 40 }, near.hits.Select(h => h.attackValue));
        Assert.Same(host.player, near.hits[0].attacker);
        Assert.Empty(far.hits);
        Assert.False(grenade.gameObject.activeSelf);
        // The cooldown has run out within the two seconds.
        Assert.Equal(0, button.cdCover.fillAmount);
    }

    [Fact]
    public void Throw_TheMolotovBurstsOnTheFloorIntoFiresThatBurnBadGuysFiveTimesEach()
    {
        var host = Scene();
        var button = ItemButton(Give("Item3002", 1));
        var enemy = Dummy.At(6);
        enemy.blood = 1000;
        Step();

        button.OnClickUseItemBtn();
        host.Frame();
        var bottle = Find<ThrowableItemMolotov>();
        // The bottle is put above the dummy at x = 6 and dropped onto the floor.
        bottle.transform.position = new Vector3(6, 0.5f, 0);
        bottle.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -2);
        host.Seconds(7);

        // Throwing the only bottle empties the slot to null.
        Assert.Null(Vo.useableItemList[0]);
        // Unity's == treats a destroyed object as null.
        Assert.True(bottle == null);
        // Ten hits of 8 each, all credited to the player.
        Assert.Equal(Enumerable.Repeat(8, 10), enemy.hits.Select(h => h.attackValue));
        Assert.All(enemy.hits, h => Assert.Same(host.player, h.attacker));
    }

    [Fact]
    public void Throw_TheGlowStickGlowsAndTheSavedTrapStabsBadGuysAndTheRoadBlockBreaks()
    {
        var host = Scene();
        // The glow stick, the trap and the road block go into usable slots 0, 1 and 2.
        var buttons = new[] { "Item3003", "Item3004", "Item3005" }.Select((id, i) => ItemButton(Give(id, 1), i)).ToArray();
        Step();

        buttons[0].OnClickUseItemBtn();
        host.Seconds(1.1f);
        var stick = Find<ThrowableItemGlowStick>().GetComponent<Animator>();
        Assert.True(stick.GetBool("duringGlow"));
        buttons[1].OnClickUseItemBtn();
        host.Seconds(1.1f);
        buttons[2].OnClickUseItemBtn();
        host.Seconds(2);

        // OfType is deferred, so saved is read again each time it is enumerated. That is why the
        // later asserts can see the updated blood and the removals.
        var saved = VoManger.instance.mapVo.currentEnterBuildVo.allActiveCreateStuffList.OfType<ThrowableBlockVo>();
        // The trap is saved with blood 3 and the road block with blood 100.
        Assert.Equal(new[] { "Item3004:3", "Item3005:100" }, saved.Select(v => v.prefabID + ":" + v.blood));
        Assert.All(Vo.useableItemList.Take(3), Assert.Null);
        // A bad guy steps on the trap: a stab a second, one use each, and after 3 it breaks.
        var trap = Find<ThrowableItemStab>();
        var body = trap.GetComponent<Rigidbody2D>(); // it lands (the physics stand-in has no floor contact)
        (body.velocity, body.isKinematic, trap.transform.position) = (Vector2.zero, true, new Vector3(8, 0.1f, 0));
        var enemy = Dummy.At(8);
        var block = Find<RoadBlock>();
        block.OnReceiveHitInfo(new HitInfoData { attackValue = 60 });
        // The road block's saved blood falls as it takes damage: 100 − 60 = 40.
        Assert.Equal(40, saved.Last().blood);
        block.OnReceiveHitInfo(new HitInfoData { attackValue = 40 });
        // 18.5 seconds covers three stabs and the glow stick's end.
        host.Seconds(18.5f);
        Assert.Equal(new[] { 10, 10, 10 }, enemy.hits.Select(h => h.attackValue));
        Assert.Same(host.player, enemy.hits[0].attacker);
        Assert.True(trap == null && block == null);
        // The broken trap and the broken block both leave the saved list.
        Assert.Empty(saved);
        Assert.True(stick.GetBool("glowEnding"));
        Assert.False(stick.gameObject.activeSelf);
    }

    [Fact]
    public void J29_UseButtonEatsTheFoodAndTheGainsFlyUp()
    {
        var host = Scene();
        // Hunger and energy are lowered so the food has room to raise them.
        Vo.property.SubHungry(200);
        Vo.property.SubEnergy(200);
        var button = ItemButton(Give("Item5006", 2));
        Step();

        button.OnClickUseItemBtn();
        // Three frames let the use command run and return to idle.
        host.Frame(3);

        Assert.Equal(CMD.IDEL, host.Command.commandType);
        Assert.Equal(1, (int)Vo.useableItemList[0].num);
        Assert.Equal(200, (int)Vo.property.currentHungry);
        Assert.Equal(120, (int)Vo.property.currentEnergy);
        Assert.Contains(HitTexts(), t => t.Contains(Text("Common_Hungry") + "+100"));
        // The floating texts show the gains: hunger +100 and energy +20.
        Assert.Contains(HitTexts(), t => t.Contains(Text("Common_Energy") + "+20"));
        // The analytics log records the use.
        Assert.Contains("useItem", Log);
    }

    [Fact]
    public void J30_WeaponButtonSwapsTheModelAndBulletIconAndTheFistPutsThemAway()
    {
        var host = Scene();
        Wear("Item4002", 1);
        Give("Item1016", 7);
        var gunButton = WeaponButton(1);
        var fist = WeaponButton(0, true);
        Step();

        gunButton.OnClickWeaponBtn();
        // Two frames let the weapon change reach the tree and the model.
        host.Frame(2);

        Assert.Equal(1, Vo.selectWeaponIndex);
        Assert.Equal((int)MetaWeaponInfo.WEAPON_TYPE.PISTOL, host.weaponType.Value);
        var model = host.holder.weaponRigTrans.GetChild(0).gameObject;
        Assert.True(model.activeSelf);
        // Shots leave from the pistol model's sparkPH point.
        Assert.Same(model.transform.Find("sparkPH"), host.holder.gunPointPH);
        var icon = host.holder.bulletIconPH.GetComponentInChildren<GunBulletIconCp>();
        // The bullet icon shows the 7 bullets in the bag.
        Assert.Equal("7", icon.numTF.text);
        Assert.True(gunButton.selectFrame.activeSelf);
        // A second click on the gun that is already selected leaves the player idle.
        gunButton.OnClickWeaponBtn();
        host.Frame();
        Assert.Equal(CMD.IDEL, host.Command.commandType);

        fist.OnClickWeaponBtn();
        host.Frame(2);

        // The fist selects no weapon slot (−1), hides the gun model and hides the bullet icon.
        Assert.Equal(-1, Vo.selectWeaponIndex);
        Assert.False(model.activeSelf);
        Assert.False(icon.gameObject.activeSelf);
        Assert.True(fist.selectFrame.activeSelf);
    }

    [Fact]
    public void J36_HitsTakeBloodShowTheBarRollAHeavyHitAndAtZeroEndThePlayer()
    {
        var host = Scene();
        Vo.property.currentBlood = 30;

        // A hit of 0 takes no blood.
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 0 });
        Random.InitState(9); // this roll is a heavy hit (11 %)
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 10 });
        host.Frame();

        Assert.Equal(CMD.BEATEN, host.Command.commandType);
        Assert.Equal(20, (int)Vo.property.currentBlood);
        Assert.True(host.holder.bloodBar.progress.gameObject.activeSelf);
        // 20 blood out of a maximum of 200 scales the bar to 0.1.
        Assert.Equal(0.1f, host.holder.bloodBar.progress.transform.localScale.x, 3);
        Assert.Contains("<color=red>- 10</color>", HitTexts());
        // With this seed the next roll is not a heavy hit.
        Random.InitState(1);
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 5 });
        host.Frame();
        // A light hit brings the command back from BEATEN to idle.
        Assert.Equal(CMD.IDEL, host.Command.commandType);

        // 15 blood minus 15 reaches 0. The lose dialog opens and the player object is destroyed.
        host.holder.OnReceiveHitInfo(new HitInfoData { attackValue = 15 });
        host.Frame(2);

        Assert.Equal(0, (int)Vo.property.currentBlood);
        Assert.NotNull(Find<GameLoseDialog>());
        Assert.True(host.player == null);
    }

    [Fact]
    public void J35_StatusViewsFollowThePlayerProperties()
    {
        // This test uses the safe house scene and RunSeconds instead of a PlayerHost.
        SafeHouseHost.Build();
        SafeHouseHost.Enter();
        var player = Find<PlayerObjectHolder>();
        // The blood bar is found by its object name.
        var bar = GameObject.Find("BLOODBar").GetComponent<PlayerPropertyProgressBar>();
        var tips = player.followNode.transform.Find("TipsBar");
        // The types of the drop arrows whose animator is showing, joined by spaces.
        string Arrows() => string.Join(" ", Object.FindObjectsOfType<GUIPropertyDropArrowFX>()
            .Where(a => a.GetComponent<Animator>().GetBool("isShow")).Select(a => a.type));
        Assert.Equal("200/200", bar.valueTF.text);

        Vo.property.SubBlood(160);
        RunSeconds(1.2f);

        // 200 − 160 = 40, so the bar shows 40/200 and is filled to 0.2.
        Assert.Equal("40/200", bar.valueTF.text);
        Assert.Equal(0.2f, bar.progress.fillAmount, 3);
        Assert.True(Find<GUIPlayerHeavyInjuredFX>().GetComponent<Animator>().GetBool("isShow"));
        Assert.Equal("BLOOD", Arrows());
        Assert.True(player.GetComponent<Animator>().GetBool("isWeak"));
        var tip = tips.Find("MsgTF").GetComponent<TextMeshPro>().text;
        // The tip is one of the three localized blood tips.
        Assert.Contains(tip, Enumerable.Range(0, 3).Select(i => Text("ActorTips_Blood_" + i)));
        Assert.True(tips.localScale.x > 0);
        RunSeconds(1);
        Vo.property.SubHungry(10);
        Step(2);
        // The lower hunger now shows only the hunger arrow; the blood arrow has gone.
        Assert.Equal("HUNGRY", Arrows());
        var hat = Give("Item2001", 1);
        Vo.equipmentList[0] = hat;
        hat.isWear = true;
        Step(2);
        // The hat worn in equipment slot 0 sets the sprite on the player's hat bone.
        Assert.Equal("Item2001_M_hat", player.transform.Find("Skeleton/head/hat").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void J37_RadioHintsShowOnceByTheirSwitch()
    {
        var host = Scene();
        var tips = Make<InterphoneTips>();
        // The tips view looks for a child named TextTF.
        var text = Make<TextMeshProUGUI>("TextTF");
        text.transform.SetParent(tips.transform);
        var trigger = Make<BoxCollider2D>("InterphoneTrigger");
        trigger.isTrigger = true;
        // The trigger lies on the player's path, at x = 3.
        trigger.transform.position = new Vector3(3, 0.5f, 0);
        var hint = trigger.gameObject.AddComponent<InterphoneTrigger>();
        (hint.i18nKey, hint.switchType) = ("Interphone_02", BooleanSwitchVo.SWITCH.TUTORIAL_BIG_MAP);
        var wait = Make<WaitAndSendInterphoneMsg>();
        (wait.i18nKey, wait.switchType) = ("Interphone_01", BooleanSwitchVo.SWITCH.TUTORIAL_SAFE_HOUSE);

        host.Seconds(2.2f);
        // After 2.2 seconds the timed message is shown.
        Assert.Equal(Text("Interphone_01"), text.text);
        EasyTouch.RaiseTouchUpAt(new Vector3(4, 0.5f, 0), null);
        // Walking to x = 4 passes through the trigger at x = 3. It shows its message and then
        // destroys itself.
        host.Seconds(2);
        Assert.Equal(Text("Interphone_02"), text.text);
        Assert.True(trigger == null);

        var again = Make<InterphoneTrigger>();
        var waitAgain = Make<WaitAndSendInterphoneMsg>();
        (again.switchType, waitAgain.switchType) = (hint.switchType, wait.switchType);
        host.Frame(2);
        // Both switches are already set, so new hints with the same switches destroy themselves
        // within two frames.
        Assert.True(again == null && waitAgain == null);
    }

    [Fact]
    public void J69_GenericTasksSetTheAnimatorAndSendAndHearTheTreeEvents()
    {
        var host = Scene();
        var animator = host.player.GetComponent<Animator>();
        var trigger = host.Task<AnimationTrigger>();
        trigger.trigger = AnimationConfig.TRIGGER.playThrowTrigger;
        var setInt = host.Task<AnimationSetIntValueBD>();
        (setInt.paramaterName, setInt.intValue, host.weaponType.Value) = ("weaponType", host.weaponType, 3);
        var random = host.Task<AnimationSetRandomIntValue>();
        (random.targetGameObject, random.paramaterName, random.inclusive) = (new SharedGameObject(), "idleIndex", true);
        // With min and max both 2 and inclusive set, the random value can only be 2.
        random.min = random.max = new SharedInt { Value = 2 };
        random.OnStart();
        // Each task returns Success in one update.
        Assert.All(new Task[] { trigger, setInt, random }, t => Assert.Equal(Status.Success, t.OnUpdate()));
        Assert.True(animator.GetBool("playThrowTrigger"));
        Assert.Equal(3, animator.GetInteger("weaponType"));
        Assert.Equal(2, animator.GetInteger("idleIndex"));

        var wait = host.Task<WaitUntilReceiveAnimationEvent>();
        var has = host.Task<HasReceivedAnimationEvent>();
        wait.eventKey = has.eventKey = AnimationConfig.EVENT.SEARCH_FINISH;
        wait.OnStart();
        has.OnStart();
        Assert.Equal(Status.Running, wait.OnUpdate());
        Assert.Equal(Status.Failure, has.OnUpdate());
        // The state exit sends SEARCH_FINISH through the proxy that PlayerHost bound, and both
        // waiting tasks see it.
        host.searchState.OnStateExit(animator, default, 0);
        Assert.Equal(Status.Success, wait.OnUpdate());
        Assert.Equal(Status.Success, has.OnUpdate());

        object onTree = null, onNotify = null, eaten = null;
        host.tree.RegisterEvent<object>("THROW_ITEM", o => onTree = o);
        CopyEngineFacade.NOTIFY.AddListener<object>("THROW_ITEM", o => onNotify = o);
        host.tree.RegisterEvent("EAT_ITEM", () => eaten = "yes");
        var send = host.Task<SendEventBD>();
        (send.eventKey, send.isSendNotify, send.argument1) = (BDConfig.EVENT.THROW_ITEM, true, new SharedGameObject { Value = host.player });
        // The event goes both to the tree and to NOTIFY, each time with the player as its
        // argument.
        send.OnUpdate();
        var whenReturn = host.Task<SendEventWhenReturn>();
        whenReturn.eventKey = BDConfig.EVENT.EAT_ITEM;
        whenReturn.OnStart();
        whenReturn.OnChildExecuted(Status.Failure);
        Assert.Equal(Status.Failure, whenReturn.Decorate(Status.Failure));
        // Once its child has returned, the decorator will not run the child again. It sends
        // EAT_ITEM on that return.
        Assert.False(whenReturn.CanExecute());
        Assert.Equal(new[] { host.player, host.player, (object)"yes" }, new[] { onTree, onNotify, eaten });

        var isTrigger = host.Task<IsTrigger>();
        isTrigger.trigger = true;
        Assert.Equal(Status.Success, isTrigger.OnUpdate());
        host.Frame();
        // A frame resets the trigger, so the next check fails.
        Assert.Equal(Status.Failure, isTrigger.OnUpdate());

        var external = host.Task<ExternalBehaviorTree>();
        var notNull = host.Task<IsExternalTreeNotNull>();
        // Both tasks share one SharedExternalTree, so a value set through one is seen by the
        // other.
        notNull.tree = external.externalTree = new SharedExternalTree();
        notNull.tree.Value = external.GetExternalBehaviors()[0];
        Assert.Equal(Status.Failure, notNull.OnUpdate());
        notNull.tree.Value = ScriptableObject.CreateInstance<ExternalBehavior>();
        // Once the shared value holds a created behaviour the check succeeds, and the external
        // task reads the same object.
        Assert.Equal(Status.Success, notNull.OnUpdate());
        Assert.Same(notNull.tree.Value, external.GetExternalBehaviors()[0]);
    }
}
