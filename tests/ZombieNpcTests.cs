/*
 * Runs zombie, boss and NPC behaviour-tree tasks one at a time in small test buildings. It checks
 * what each task does to the actor's command, position and blood, and to the building's records.
 * Tree wakes an actor's brain and returns it together with the task that pops its next command
 * into ZombieObjectHolder.CurrentCommand. Task builds a single tree task for an actor, with
 * optional setup, so a test can call OnUpdate on it directly. Action tasks read the popped
 * command, and deaths are checked through the building's active-object list and the chest or
 * explosion left behind.
 */
using System.Linq;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Brain.Zombie;
using Code.InGame.GamePlay.Actor.Common.Command;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using Code.InGame.GamePlay.Actor.Task.Action.Zombie;
using UnityEngine;
using Xunit;
using static ActorSceneHost;
using CMD = Code.InGame.GamePlay.Actor.Common.Command.ZombieCommandArgBD.COMMAND_TYPE;

// J38 zombie brain, J39 zombie hit and death, J40 boss hunter in a building, J41 NPC, J42 NPC death (and S03).
public class ZombieNpcTests : GameTest
{
    static PlayerProperty Property => VoManger.instance.playerVo.property;

    // A tree task's command as the brain's pop would set it.
    static ZombieObjectHolder Aim(GameObject actor, GameObject aim, GameObject attack = null)
    {
        var holder = actor.GetComponent<ZombieObjectHolder>();
        // The command chases the aim and may already name a target to hit. The holder is returned
        // so tests can read the command later.
        holder.CurrentCommand = new ZombieCommandArgBD { commandType = CMD.CHASE_ATTACK, aimTarget = aim, currentAttackTarget = attack };
        return holder;
    }

    // A boss as InMapBossLogicAgent brings it in: its saved vo handed over before the tree wakes.
    static GameObject Boss(string metaID, float x)
    {
        var boss = Spawn(metaID, x);
        // The 500 blood set here is what the boss-chest test removes with a single hit.
        boss.GetComponent<ZombieObjectHolder>().ReCreateByVo(new ActorVo { prefabID = metaID, blood = 500, posV3 = boss.transform.position, localScaleV3 = Vector3.one });
        Tree(boss);
        return boss;
    }

    /// <summary>
    /// Builds a fresh range check for the given range type and runs it once against the holder's
    /// current command.
    /// </summary>
    static TaskStatus InRange(GameObject actor, BDConfig.ZOMBIE_RANGE_TYPE range) =>
        Task<IsTargetInRangeZombieBD>(actor, t => t.rangeType = range).OnUpdate();

    [Fact]
    public void J38_ZombieSeesPlayerAlertsChasesAndBites()
    {
        // keepZombies leaves the Demo building's own zombies in place, so the test can use its
        // Z008.
        Scene("Demo", keepZombies: true);
        var zombie = Object.FindObjectsOfType<ZombieObjectHolder>().Single(z => z.metaID == "Z008").gameObject;
        // The player stands three units left of the zombie, at the same height.
        var player = Player(zombie.transform.position.x - 3, zombie.transform.position.y);
        var (brain, pop) = Tree(zombie);
        var holder = zombie.GetComponent<ZombieObjectHolder>();

        // Before detection the brain has nothing to push, and pop leaves the zombie idle.
        Assert.Equal(TaskStatus.Failure, brain.OnUpdate());
        pop.OnUpdate();
        Assert.Equal(CMD.IDEL, holder.CurrentCommand.commandType);
        // After one detection round the brain succeeds, and successive pops hand out alert and
        // then chase, in that order.
        Task<ZombieDetectRoundBD>(zombie).OnUpdate();
        Assert.Equal(TaskStatus.Success, brain.OnUpdate());
        pop.OnUpdate();
        Assert.Equal(CMD.ALERT, holder.CurrentCommand.commandType);
        Task<ZombiePlayAlertEffectBD>(zombie).OnUpdate();
        // The alert effect is placed under alertPH.
        Assert.Equal(1, holder.alertPH.childCount);
        pop.OnUpdate();
        Assert.Equal((CMD.CHASE_ATTACK, player), (holder.CurrentCommand.commandType, holder.CurrentCommand.aimTarget));

        var inAttackRange = Task<IsTargetInRangeZombieBD>(zombie, t => t.rangeType = BDConfig.ZOMBIE_RANGE_TYPE.ATTACK);
        Assert.Equal(TaskStatus.Success, Task<TurnFaceToTargetZombieBD>(zombie).OnUpdate());
        Task<MoveOrStopActorBD>(zombie, t => t.isMove = true).OnUpdate();
        // Walks for at most 600 steps, stopping once the attack range check passes.
        for (int i = 0; i < 600 && inAttackRange.OnUpdate() == TaskStatus.Failure; i++) Step();
        // The move task without isMove set stops the zombie.
        Task<MoveOrStopActorBD>(zombie).OnUpdate();
        Step();

        // Coming from the right, the zombie stops within 0.8 units of the player.
        Assert.InRange(zombie.transform.position.x - player.transform.position.x, 0, 0.8f);
        // Mask 1 << 8 limits the ray to layer 8; it finds the player and stores it as the attack
        // target.
        Assert.Equal(TaskStatus.Success, Task<FindFirstAttableTargetZombieBD>(zombie, t => t.RayCastLayer = 1 << 8).OnUpdate());
        Assert.Same(player, holder.CurrentCommand.currentAttackTarget);
        Task<ZombieAttackTargetBD>(zombie).OnUpdate();
        // One bite takes the player's blood to 94.
        Assert.Equal(94, (int)Property.currentBlood);
    }

    [Fact]
    public void J38_DetectionNeedsClearSightWithinViewRange()
    {
        Scene();
        // The player is at 13 and the zombie at 16, with a door at x 14 between them.
        var player = Player(13);
        var zombie = Spawn("Z007", 16);
        var (brain, _) = Tree(zombie);
        var detect = Task<ZombieDetectRoundBD>(zombie);

        // Here the round reports success while the closed door hides the player, so the brain's
        // result, not the round's, shows whether the player was seen.
        Assert.Equal(TaskStatus.Success, detect.OnUpdate());
        Assert.Equal(TaskStatus.Failure, brain.OnUpdate());
        // Using the door at x 14 lets the next round see the player.
        Object.FindObjectsOfType<SceneDoorStuff>().Single(d => (int)d.transform.position.x == 14).Interactive(player);
        detect.OnUpdate();
        Assert.Equal(TaskStatus.Success, brain.OnUpdate());
        // At x 20 the zombie is 7 units away and loses the player. At x 8 it is 5 units away on
        // the other side, with no door between, and sees the player.
        zombie.transform.position = new Vector3(20, 0, 0);
        detect.OnUpdate();
        Assert.Equal(TaskStatus.Failure, brain.OnUpdate());
        zombie.transform.position = new Vector3(8, 0, 0);
        detect.OnUpdate();
        Assert.Equal(TaskStatus.Success, brain.OnUpdate());

        var setPlayer = Task<ZombieSetPlayerAsTarget>(zombie);
        Assert.Equal(TaskStatus.Success, setPlayer.OnUpdate());
        // Once the player object is destroyed, setting it as the target fails.
        Object.Destroy(player);
        Step();
        Assert.Equal(TaskStatus.Failure, setPlayer.OnUpdate());
    }

    [Fact]
    public void J38_RangesAreMeasuredOnXAndAttackOnlyInFront()
    {
        Scene();
        // The zombie at 8 and the target at 17 are 9 units apart, outside chase range.
        var zombie = Spawn("Z007", 8);
        Tree(zombie);
        var target = Player(17);
        Aim(zombie, target);

        Assert.Equal(TaskStatus.Failure, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.CHASE));
        // 7.5 units apart on x with a y of 3 is still in chase range, so only x is measured.
        target.transform.position = new Vector3(0.5f, 3, 0);
        Assert.Equal(TaskStatus.Success, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.CHASE));
        // 0.7 units to the left is in attack range for the zombie as spawned; the same distance to
        // the right is only near-body range until the zombie turns.
        target.transform.position = new Vector3(7.3f, 0, 0);
        Assert.Equal(TaskStatus.Success, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.ATTACK));
        target.transform.position = new Vector3(8.7f, 0, 0);
        Assert.Equal(TaskStatus.Failure, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.ATTACK));
        Assert.Equal(TaskStatus.Success, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.NEAR_BODY));
        Task<TurnFaceToTargetZombieBD>(zombie).OnUpdate();
        // Turning right sets localScale.x to -1, and the target at 8.7 is then in attack range.
        Assert.Equal(-1, zombie.transform.localScale.x);
        Assert.Equal(TaskStatus.Success, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.ATTACK));
        // At 1.5 units the target is outside near-body range.
        target.transform.position = new Vector3(9.5f, 0, 0);
        Assert.Equal(TaskStatus.Failure, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.NEAR_BODY));

        // A boss 38.5 units away still has the target in chase range.
        var boss = Boss("B001", 48);
        Aim(boss, target);
        Assert.Equal(TaskStatus.Success, InRange(boss, BDConfig.ZOMBIE_RANGE_TYPE.CHASE));
        // With no aim target, both the not-null check and the range check fail.
        Aim(zombie, null);
        Assert.Equal(TaskStatus.Failure, Task<IsTargetNotNullZombie>(zombie).OnUpdate());
        Assert.Equal(TaskStatus.Failure, InRange(zombie, BDConfig.ZOMBIE_RANGE_TYPE.NEAR_BODY));
    }

    [Fact]
    public void J38_ZombieTakesTheLiftToThePlayersFloor()
    {
        Scene("Demo");
        var lifts = Object.FindObjectsOfType<SceneLift>();
        // Picks the lift on the ground floor, below y 1.
        var lift = lifts.Single(l => l.transform.position.y < 1).gameObject;
        var x = lift.transform.position.x;
        // The player is one unit past the lift on the floor at y 4.73; the zombie is two units
        // past it on the ground.
        var player = Player(x + 1, 4.73f);
        var zombie = Spawn("Z008", x + 2);
        Tree(zombie);
        var holder = Aim(zombie, player);

        Assert.Equal(TaskStatus.Failure, Task<IsSameFloorBD>(zombie).OnUpdate());
        // On different floors, the lift becomes the move target.
        Assert.Equal(TaskStatus.Success, Task<ZombieSetLiftAsMoveTarget>(zombie).OnUpdate());
        Assert.Same(lift, holder.CurrentCommand.currentMoveToTarget);
        // The portal task keeps the zombie's x and puts it at the player's height.
        Task<ZombiePortalSameFloorWithAimTarget>(zombie).OnUpdate();
        Assert.Equal(new Vector3(x + 2, 4.73f, 0), zombie.transform.position);
        Assert.Equal(TaskStatus.Success, Task<IsSameFloorBD>(zombie).OnUpdate());

        foreach (var each in lifts)
            Object.Destroy(each.gameObject);
        Step();
        // Once every lift has been destroyed, there is none to set as the move target.
        Assert.Equal(TaskStatus.Failure, Task<ZombieSetLiftAsMoveTarget>(zombie).OnUpdate());
    }

    [Fact]
    public void J38_ChiefSkillThrowsBombAndCallsZombieWave()
    {
        Scene();
        // The player at 1 and the boss at 4 are three units apart, with the player as both aim and
        // attack target.
        var player = Player(1);
        var boss = Boss("B001", 4);
        Aim(boss, player, player);
        var canSkill = Task<IsCanRunBossSkill>(boss);

        // Fails at first, and still fails after ten seconds with the player four units away. At
        // three units it passes once, then fails again straight after.
        Assert.Equal(TaskStatus.Failure, canSkill.OnUpdate());
        RunSeconds(10);
        player.transform.position = Vector3.zero;
        Assert.Equal(TaskStatus.Failure, canSkill.OnUpdate());
        player.transform.position = Vector3.right;
        Assert.Equal(TaskStatus.Success, canSkill.OnUpdate());
        Assert.Equal(TaskStatus.Failure, canSkill.OnUpdate());
        // The skill attack spawns the wave, one screen effect and the bomb.
        Task<ZombieAttackTargetBD>(boss, t => t.attackType = ZombieAttackTargetBD.ATTACK_TYPE.SKILL).OnUpdate();

        var wave = Object.FindObjectsOfType<ZombieObjectHolder>().Where(z => z.gameObject != boss).ToArray();
        Assert.InRange(wave.Length, 3, 4);
        // Each wave zombie stands ten units from the player's x, on either side, and is one of
        // three zombie types.
        Assert.All(wave, z => Assert.Equal(10, Mathf.Abs(z.transform.position.x - 1)));
        Assert.All(wave, z => Assert.Contains(z.metaID, new[] { "Z007", "Z008", "Z009" }));
        Assert.Equal(1, GameObject.Find("Canvas/GUIEffectRoot").transform.childCount);
        var bomb = Find<Code.InGame.GamePlay.Actor.Task.Special.Chief.ChiefSkillBullet>();
        Assert.Equal(boss.transform.Find("SkillBulletPH").position, bomb.transform.position);
        // Allows up to 180 steps for the bomb to be destroyed; it leaves a molotov group behind.
        for (int i = 0; i < 180 && bomb != null; i++) Step();
        Assert.True(bomb == null);
        Assert.NotNull(Find<MolotovBulletGroup>());

        // Another ten seconds pass, the same wait that let the first check through, so a failure
        // now comes from the target's BadGuy tag.
        RunSeconds(10);
        player.tag = "BadGuy";
        Assert.Equal(TaskStatus.Failure, canSkill.OnUpdate());
    }

    [Fact]
    public void J38_WitchSleepsAndWakesInTurn()
    {
        Scene();
        var witch = Boss("B002", 3);
        // IsDuringSober is pointed at the switch task, so both read the same sleep or sober state.
        var sw = Task<WitchSwitchSleepSober>(witch);
        var sober = Task<IsDuringSober>(witch, t => t.Target = sw);
        var animator = witch.GetComponent<Animator>();

        // Over two updates, the animator's isSober flag and the sober check must agree with the
        // task's state.
        for (int i = 0; i < 2; i++)
        {
            sw.OnUpdate();
            Assert.Equal(sw.IsSober, animator.GetBool("isSober"));
            Assert.Equal(sw.IsSober ? TaskStatus.Success : TaskStatus.Failure, sober.OnUpdate());
        }
        var last = sw.IsSober;
        // One more update must flip the state.
        sw.OnUpdate();
        Assert.NotEqual(last, sw.IsSober);
    }

    [Fact]
    public void J38_SummonedZombieDiesWhenItsTimeIsUp()
    {
        var building = Scene();
        // The buff has its time before the zombie wakes, as on a summon's prefab.
        GameObject Summon()
        {
            var summon = Spawn("Z008", 3);
            summon.SetActive(false);
            summon.AddComponent<SummonBuff>().baseTime = 3;
            summon.SetActive(true);
            Tree(summon);
            return summon;
        }
        var zombie = Summon();
        var holder = zombie.GetComponent<ZombieObjectHolder>();
        // -1 keeps the death from leaving a chest.
        holder.meta.dropChestPercent = -1;

        // At 2.9 seconds the summon is alive with its full 40 blood; by 3.1 it is destroyed and
        // its vo is removed from the building.
        RunSeconds(2.9f);
        Assert.Equal(40, holder.vo.blood);
        RunSeconds(0.2f);
        Assert.True(zombie == null);
        Assert.DoesNotContain(holder.vo, building.allActiveCreateStuffList);

        // Sent back to the pool and taken again, it gets its full time again, counted from then.
        var again = Summon();
        RunSeconds(1);
        // Recycled one second in; after reactivation it is still alive 2.9 seconds later and gone
        // by 3.1.
        again.CERecylseToPool();
        again.SetActive(true);
        RunSeconds(2.9f);
        Assert.False(again == null);
        RunSeconds(0.2f);
        Assert.True(again == null);
    }

    [Fact]
    public void J39_HitZombieChasesAttackerThenDiesIntoLootChest()
    {
        var building = Scene("Market");
        var player = Player(1);
        var zombie = Spawn("Z007", 3);
        var (brain, pop) = Tree(zombie);
        var holder = zombie.GetComponent<ZombieObjectHolder>();
        var vo = holder.vo;
        // Spawning records the zombie's vo among the building's active objects.
        Assert.Contains(vo, building.allActiveCreateStuffList);

        pop.OnUpdate();
        // 12 damage from 30 blood leaves 18.
        holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 12 });
        Assert.Equal(18, vo.blood);
        Assert.Equal(TaskStatus.Success, brain.OnUpdate());
        // Up to three pops, with empty ones dropped; the hit must have pushed a chase at the
        // attacker.
        var pushed = Enumerable.Range(0, 3).Select(_ => brain.PopAndRunNextCommand()).Where(c => c != null);
        Assert.Contains(pushed, c => c.commandType == CMD.CHASE_ATTACK && c.aimTarget == player);

        // 100 makes the chest drop certain.
        holder.meta.dropChestPercent = 100;
        // 30 more damage takes the remaining 18 to 0.
        holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 30 });
        Assert.Equal(0, vo.blood);
        pop.OnUpdate();
        // The dead zombie's next command is to turn into a chest.
        Assert.Equal(CMD.DIDE_CHEST, holder.CurrentCommand.commandType);
        Task<ZombieDieBodyTurnToChestBD>(zombie).OnUpdate();
        Step();

        Assert.True(zombie == null);
        // The chest appears at the zombie's x of 3 with one item from three possible ones, and the
        // zombie's vo gives way to the chest's vo.
        Assert.Equal(3, Find<SceneZombieDiedChest>().transform.position.x);
        var chest = building.allActiveCreateStuffList.OfType<ChestVo>().Single();
        Assert.Contains(chest.itemVoList.Single().metaID, new[] { "Item1001", "Item5001", "Item1016" });
        Assert.DoesNotContain(vo, building.allActiveCreateStuffList);
    }

    [Fact]
    public void J39_StaggeredIdleZombieChasesItsAttackerAfterTheStagger()
    {
        Scene();
        var player = Player(1);
        // A zombie's beaten proxy, then a riot police whose brain adds its own beaten handler.
        foreach (var wake in new System.Func<GameObject, ZombieBrainBD>[] { z => Task<ZombieBrainBD>(z), z => Task<RiotPoliceBrainBD>(z) })
        {
            var zombie = Spawn("Z009", 3);
            var brain = wake(zombie);
            var pop = Task<ZombiePopNextCommandBD>(zombie, t => t.brain = brain);
            var holder = zombie.GetComponent<ZombieObjectHolder>();
            // 1000 blood, so the one-point hits never kill.
            holder.vo.blood = 1000;
            // The idle zombie is hit until the last handler's roll of 0 to 10 staggers it.
            for (int i = 0; i < 100 && holder.CurrentCommand?.commandType != CMD.BEATEN; i++)
            {
                // Each try starts idle: the stack is cleared and pop runs before the hit, and the
                // pop after the hit picks up any stagger.
                brain.CleanCommandStack();
                pop.OnUpdate();
                holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 1 });
                pop.OnUpdate();
            }
            // Once staggered, the next pop chases the attacker.
            Assert.Equal(CMD.BEATEN, holder.CurrentCommand.commandType);
            pop.OnUpdate();
            Assert.Equal((CMD.CHASE_ATTACK, player), (holder.CurrentCommand.commandType, holder.CurrentCommand.aimTarget));
            Object.Destroy(zombie);
        }
    }

    [Fact]
    public void J39_EmptiedChestFadesAndLeavesTheBuilding()
    {
        var building = Scene();
        var chest = Object.Instantiate(Resources.Load<GameObject>("Prefab/Scene/DiedChest_Zombie"));
        // FirstTimeCreate adds a ChestVo to the building.
        chest.GetComponent<SceneZombieDiedChest>().FirstTimeCreate();
        var vo = building.allActiveCreateStuffList.OfType<ChestVo>().Single();
        // Closing the chest dialog while the chest still holds items leaves it in place.
        CopyEngineFacade.NOTIFY.Broadcast("notify::ChestDialogClose");
        RunSeconds(1);
        Assert.False(chest == null);

        vo.itemVoList.Clear();
        // Once emptied, closing the dialog turns off the collider at once, and the chest and its
        // vo are gone within a second.
        CopyEngineFacade.NOTIFY.Broadcast("notify::ChestDialogClose");
        Assert.False(chest.GetComponent<Collider2D>().enabled);
        RunSeconds(1);
        Assert.True(chest == null);
        Assert.DoesNotContain(vo, building.allActiveCreateStuffList);
    }

    [Fact]
    public void J39_MissKeepsBloodAndDeathWithoutChestExplodes()
    {
        var building = Scene();
        var player = Player(1);
        var zombie = Spawn("Z009", 3);
        var (brain, _) = Tree(zombie);
        var holder = zombie.GetComponent<ZombieObjectHolder>();
        var vo = holder.vo;

        // A zero-damage hit leaves Z009's 60 blood and gives the brain nothing to act on.
        holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 0 });
        Assert.Equal(60, vo.blood);
        Assert.Equal(TaskStatus.Failure, brain.OnUpdate());
        // -1 means no chest on death, so the zombie explodes instead.
        holder.meta.dropChestPercent = -1;
        holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 99 });
        holder.OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 99 });
        Step();

        Assert.True(zombie == null);
        Assert.NotNull(Find<CEExplosion2D>());
        Assert.Null(Find<SceneZombieDiedChest>());
        Assert.DoesNotContain(vo, building.allActiveCreateStuffList);
    }

    [Fact]
    public void J39_BossDiesIntoChestFromItsOwnTable()
    {
        var building = Scene();
        var boss = Boss("B001", 3);
        var pop = Task<ZombiePopNextCommandBD>(boss, t => t.brain = Task<ZombieBrainBD>(boss));
        // One 500-point hit empties the 500 blood that Boss gave it.
        boss.GetComponent<ZombieObjectHolder>().OnReceiveHitInfo(new HitInfoData { attacker = boss, attackValue = 500 });
        pop.OnUpdate();
        Task<ZombieDieBodyTurnToChestBD>(boss).OnUpdate();

        // The boss chest holds three items: one of two possible items first, then two fixed items
        // in this order.
        var items = building.allActiveCreateStuffList.OfType<ChestVo>().Single().itemVoList.Select(i => i.metaID).ToArray();
        Assert.Equal(3, items.Length);
        Assert.Contains(items[0], new[] { "Item4003", "Item4005" });
        Assert.Equal(new[] { "Item1017", "Item6003" }, items.Skip(1));
    }

    [Fact]
    public void J40_BossWalksInByGameHoursAnnouncesAndEntersAtStartPoint()
    {
        Scene();
        var map = VoManger.instance.mapVo;
        // The player is at map cell (5, 5) and the boss at (5, 2).
        map.player.x = map.player.y = 5;
        var bossVo = new ActorVo { prefabID = "B001", blood = 420 };
        map.bossList.Add(new BigMapActorVo { metaID = "B001", x = 5, y = 2, bossVo = bossVo });
        var remaining = new System.Collections.Generic.List<int>();
        // One listener records each int sent on the first event; the other counts the second
        // event.
        CopyEngineFacade.NOTIFY.AddListener<int>("notfy:bmdpis", remaining.Add);
        var arrived = 0;
        CopyEngineFacade.NOTIFY.AddListener("notfy:baaps", () => arrived++);
        var start = new GameObject("BossStart");
        start.transform.position = new Vector3(12, 0, 0);
        // The logic gets a single start point, at x 12.
        new GameObject("BossLogic").AddComponent<BossInMapInitAndChaseLogic>().bossStartPosArray = new[] { start.transform };
        Step();

        // Four game hours pass, each followed by five seconds of scene time.
        for (int hour = 1; hour <= 4; hour++)
        {
            VoManger.instance.gameVo.date.AddSecond(3600);
            RunSeconds(5);
        }
        RunSeconds(2);

        // Over these hours the first event carries 2, 1 and 0, the boss's map record ends on the
        // player's cell, and the second event fires once.
        Assert.Equal(new[] { 2, 1, 0 }, remaining);
        Assert.Equal((5, 5), (map.bossList[0].x, map.bossList[0].y));
        Assert.Equal(1, arrived);
        var boss = Find<ZombieObjectHolder>();
        Assert.Equal("B001", boss.metaID);
        // The spawned boss uses the map record's vo itself, placed at the start point, and the
        // boss music plays.
        Assert.Same(bossVo, boss.vo);
        Assert.Equal(new Vector3(12, 0, 0), bossVo.posV3);
        Assert.Equal("InGameBoss", SoundManger.instance.GetComponent<AudioSource>().clip.name);
        Tree(boss.gameObject);
        // Waking its tree leaves the boss at the start point.
        Assert.Equal(new Vector3(12, 0, 0), boss.transform.position);
    }

    [Fact]
    public void J40_S03_BossesEnterAtEveryStartPoint()
    {
        Scene();
        var map = VoManger.instance.mapVo;
        for (int i = 0; i < 8; i++)
            map.bossList.Add(new BigMapActorVo { metaID = "B002", bossVo = new ActorVo { prefabID = "B002", blood = 800 } });
        var starts = new[] { new GameObject("A").transform, new GameObject("B").transform };
        // The start points are at x 0 and x 20.
        starts[1].position = new Vector3(20, 0, 0);
        new GameObject("BossLogic").AddComponent<BossInMapInitAndChaseLogic>().bossStartPosArray = starts;
        RunSeconds(5.1f);

        // The distinct entry positions must be exactly 0 and 20, so both start points are used.
        var xs = map.bossList.Select(b => b.bossVo.posV3.x).Distinct().OrderBy(x => x);
        Assert.Equal(new[] { 0f, 20f }, xs);
    }

    [Fact]
    public void J41_NpcBarAsksBeforeAttackThenNpcTurnsHostile()
    {
        Scene("NPC");
        var player = Player(1);
        var npc = Spawn("NPC01", 3);
        Tree(npc);
        var holder = npc.GetComponent<NPCObjectHolder>();
        var bar = holder.followNode.GetComponentInChildren<NPCInteractiveBar>();
        var root = bar.transform.Find("Root").gameObject;
        // The NPC starts tagged GoodGuy with its bar closed.
        Assert.Equal(("GoodGuy", false), (npc.tag, root.activeSelf));

        // Interacting opens the bar; its attack button closes it again and asks for confirmation.
        holder.Interactive(player);
        Assert.True(root.activeSelf);
        bar.OnClickAttackBtn();
        Assert.False(root.activeSelf);
        var dialog = Find<CommonMsgDialog>();
        Assert.Equal(Text("Msg_AttackNPC"), dialog.msgTF.text);
        // Confirming marks the NPC's vo as attacking the player and retags it BadGuy.
        dialog.OnClickOkBtn();

        Assert.True(((Code.Data.Vo.Building.Stuff.NPCActorVo)holder.vo).isAttackPlayer);
        Assert.Equal("BadGuy", npc.tag);
    }

    [Fact]
    public void J41_FloorTapClosesBarAndTwoDeadNpcsTurnEveryNpcHostile()
    {
        Scene("NPC");
        var npc = Spawn("NPC01", 3);
        Tree(npc);
        var holder = npc.GetComponent<NPCObjectHolder>();
        var root = holder.followNode.transform.Find("NpcBar/Root").gameObject;
        // The bar is opened with the NPC itself as interactor, and a floor-tap broadcast closes
        // it.
        holder.Interactive(npc);
        CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapOnFloor", Vector2.zero);
        Assert.False(root.activeSelf);

        // With two NPC deaths counted, an NPC spawned afterwards starts as BadGuy while the one
        // already spawned keeps GoodGuy.
        VoManger.instance.gameVo.npcDeadNum = 2;
        var other = Spawn("NPC01", 8);
        Tree(other);
        Assert.Equal(("GoodGuy", "BadGuy"), (npc.tag, other.tag));
    }

    [Fact]
    public void J41_HostileNpcShootsAtTheWeaponsRates()
    {
        Scene("NPC");
        var player = Player(1);
        // Enough blood that 300 shots cannot kill the player.
        Property.maxBlood = Property.currentBlood = 100000;
        var npc = Spawn("NPC01", 0.5f);
        Tree(npc);
        // Retagged hostile after its tree wakes, and aimed at the player half a unit away.
        npc.tag = "BadGuy";
        Aim(npc, player);
        Assert.Equal(TaskStatus.Success, Task<FindFirstAttableTargetZombieBD>(npc, t => t.RayCastLayer = 1 << 8).OnUpdate());
        var attack = Task<ZombieAttackTargetBD>(npc);

        var hits = new System.Collections.Generic.List<int>();
        // Runs 300 attack updates; each must lower blood by 0, 10 or 15.
        for (int i = 0; i < 300; i++)
        {
            var before = (int)Property.currentBlood;
            attack.OnUpdate();
            hits.Add(before - (int)Property.currentBlood);
        }
        Assert.All(hits, h => Assert.Contains(h, new[] { 0, 10, 15 }));
        // 210 to 270 hits means a hit share of 70% to 90%, and 8 to 40 of those hits must deal 15.
        Assert.InRange(hits.Count(h => h > 0), 210, 270);
        Assert.InRange(hits.Count(h => h == 15), 8, 40);
    }

    [Fact]
    public void J42_NpcDeathIsCountedAndBodyDropsItsLoot()
    {
        var building = Scene("NPC");
        var player = Player(1);
        var npc = Spawn("NPC01", 3);
        var (_, pop) = Tree(npc);
        // 100 damage kills the NPC and raises npcDeadNum to 1 at once, before any tree task runs.
        npc.GetComponent<NPCObjectHolder>().OnReceiveHitInfo(new HitInfoData { attacker = player, attackValue = 100 });

        Assert.Equal(1, (int)VoManger.instance.gameVo.npcDeadNum);
        pop.OnUpdate();
        Task<ZombieDieBodyTurnToChestBD>(npc).OnUpdate();
        Step();
        Assert.True(npc == null);
        // The NPC's vo is gone, and its chest holds Item5006 first, then one of two items.
        Assert.Empty(building.allActiveCreateStuffList.OfType<Code.Data.Vo.Building.Stuff.NPCActorVo>());
        var items = building.allActiveCreateStuffList.OfType<ChestVo>().Single().itemVoList;
        Assert.Equal("Item5006", items[0].metaID);
        Assert.Contains(items[1].metaID, new[] { "Item4002", "Item1016" });
    }
}
