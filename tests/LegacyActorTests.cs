/*
 * Assembles V1 actors by hand and drives them through the game's notices, touch events and
 * behaviour-tree events. The player facade, the zombie facade and the building data are checked
 * afterwards. Scene must run before an actor is built, because the facades read the current
 * building, the player data and the main camera. Step(2) lets the facades start before any input.
 */
using System.Linq;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

// The older (V1) actors as a scene would hold them: the object with PlayerFacade or ZombieFacade, its tree with the
// variables the V1 tree declares, the anchors the facade looks up, and the project's follow-node and effect prefabs.
public class LegacyActorTests : GameTest
{
    /// <summary>
    /// Sets up the init helper, the tagged main camera, a Demo building entered as current, and
    /// player blood at 100 of 100.
    /// </summary>
    static BuildingVo Scene()
    {
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var building = new BuildingVo { metaBuildingType = "Demo" };
        VoManger.instance.mapVo.currentEnterBuildVo = building;
        var property = VoManger.instance.playerVo.property;
        property.maxBlood = property.currentBlood = 100;
        return building;
    }

    static (GameObject go, BehaviorTree tree) Actor(string name, params string[] children)
    {
        var go = new GameObject(name);
        go.AddComponent<Animator>();
        var tree = go.AddComponent<BehaviorTree>();
        tree.SetVariable("vo", new SharedActorAttributeData { Value = new ActorAttributeData { moveSpeedX = 1 } });
        // HitPH is always added. It is the anchor both facades use for hit blood and hit number
        // effects.
        foreach (var child in new[] { "HitPH" }.Concat(children))
            new GameObject(child).transform.SetParent(go.transform, false);
        return (go, tree);
    }

    static PlayerFacade Player(out BehaviorTree tree)
    {
        var (go, t) = Actor("Player", "weapon_rig", "searchsmoke", "throwPH");
        tree = t;
        // These are the tree variables the player facade writes commands into.
        tree.SetVariable("commandStack", new SharedActorCommandStack { Value = new Stack<ActorCommand>() });
        tree.SetVariable("currentCommand", new SharedActorCommand());
        tree.SetVariable("newCommandArriveTrigger", new SharedBool());
        var player = go.AddComponent<PlayerFacade>();
        player.FollowNodePrefab = Resources.Load<GameObject>("Prefab/Actor/PlayerFollowNode");
        player.HitBloodFXPrefab = Resources.Load<GameObject>("Prefab/FX/HitBlood");
        player.HitNumFXPrefab = Resources.Load<GameObject>("Prefab/FX/HitNum");
        player.hitBloodPlayPosPH = player.hitNumPlayPosPH = go.transform.Find("HitPH");
        return player;
    }

    [Fact]
    public void PlayerFacadeTurnsAFloorTapIntoAMoveCommand()
    {
        Scene();
        Player(out var tree);
        Step(2);
        var stack = (Stack<ActorCommand>)tree.GetVariable("commandStack").GetValue();
        // At start the facade queues a weapon change.
        Assert.Equal(ActorCommand.TYPE.CHANGE_WEAPON, stack.Peek().type);

        // A touch-up with no object hit counts as a floor tap. It leaves one MOVE command to the
        // tap's x and y and raises the arrival trigger.
        EasyTouch.RaiseTouchUpAt(new Vector3(3, 1, 0), null);

        var move = Assert.Single(stack);
        Assert.Equal(ActorCommand.TYPE.MOVE, move.type);
        Assert.Equal(new Vector2(3, 1), move.aimPosV2);
        Assert.True((bool)tree.GetVariable("newCommandArriveTrigger").GetValue());
    }

    [Fact]
    public void DeadPlayerFacadeHearsNoMoreTaps()
    {
        Scene();
        var player = Player(out var tree);
        Step(2);
        var stack = (Stack<ActorCommand>)tree.GetVariable("commandStack").GetValue();
        CopyEngineFacade.NOTIFY.Broadcast("notify::InGameNotifyPlayerDied");
        Step();
        // The death notice destroys the player within a frame.
        Assert.True(player == null);
        stack.Clear();

        // After that, floor taps, enemy taps and blood changes produce no command and no
        // hit-number effect.
        EasyTouch.RaiseTouchUpAt(new Vector3(3, 1, 0), null);
        CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapOnEnemey", new GameObject("Z007"));
        Assert.Empty(stack);
        VoManger.instance.playerVo.property.currentBlood += 10;
        CopyEngineFacade.NOTIFY.Broadcast("notify::playerVoPropertyChange");
        Assert.Null(Find<ActorHitNumEffect>());
    }

    [Fact]
    public void ZombieFacadeAttackEventHitsItsTarget()
    {
        var building = Scene();
        var player = Player(out _);
        var (go, tree) = Actor("Z007", "AlertPH");
        tree.SetVariable("aimTarget", new SharedGameObject());
        var zombie = go.AddComponent<ZombieFacade>();
        (zombie.isPreRoomZombie, zombie.metaID, zombie.prefabID) = (true, "Z007", "Z007");
        zombie.FollowNodePrefab = Resources.Load<GameObject>("Prefab/Actor/ActorFollowNode");
        zombie.HitBloodFXPrefab = player.HitBloodFXPrefab;
        zombie.HitNumFXPrefab = player.HitNumFXPrefab;
        zombie.hitBloodPlayPosPH = zombie.hitNumPlayPosPH = go.transform.Find("HitPH");
        Step(2);
        // A pre-room zombie registers its data as the building's only passive stuff, with blood
        // 30.
        Assert.Same(zombie.vo, Assert.Single(building.allPassiveCreateStuffList));
        Assert.Equal(30, zombie.vo.blood);

        // The tree's attack event on the player takes 5 blood, from 100 to 95.
        tree.SendEvent<object>(BDConfig.EVENT.ATTACK_TARGET.ToString(), player.gameObject);

        Assert.Equal(95, (int)VoManger.instance.playerVo.property.currentBlood);
    }
}
