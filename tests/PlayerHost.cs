using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.New.Task.Action.Animation;
using Code.InGame.GamePlay.Actor.New.Task.Action.Logic;
using Code.InGame.GamePlay.Actor.New.Task.Action.Event;
using UnityEngine;
using Status = BehaviorDesigner.Runtime.Tasks.TaskStatus;

// The host's part of a building scene for the player: the player that MainScene builds in a generated building
// (the one entered already, else a fresh one of the given type), and the player's tree (an editor asset, not
// written): its tasks bound to the player's BehaviorTree, run each frame in the order the tree runs them, with the
// brain the scene woke. The brain aborts the running branch when it has a new command; a finished branch lets the
// tree pop the next (cached or idle) command.
public class PlayerHost
{
    public readonly GameObject player;
    public readonly PlayerObjectHolder holder;
    public readonly BehaviorTree tree;
    public readonly PlayerBrainBD brain;
    public readonly SharedInt weaponType = new SharedInt();
    public readonly AnimationStateEventProxy searchState;
    readonly PlayerPopNextCommandBD pop;
    readonly IsHitDoorOrWallBD wall, between;
    readonly MoveOrStopActorBD move;
    readonly SendEventWhenReturnBD quitSearch, quitAttack;
    readonly SendEventBD searchLoading;
    readonly AnimationWaitForEventBD searchFinish;
    readonly BeatenThenBreak beaten;
    readonly PlayerAttackAimBD aim;
    readonly Decorator stop;
    readonly Task hasTarget, near, turn, searchAnimation, inRange, haveBullet, enterSearch, searchTrigger, search,
        attackMoveArg, enterAttack, attack, throwItem, eat, changeWeapon;
    bool done = true;
    int stage;

    public PlayerHost(Vector3 at, string buildingType = "SafeHouse")
    {
        if (Object.FindObjectOfType<PlayerObjectHolder>() == null) BuildingSceneHost.Enter(buildingType);
        holder = Object.FindObjectOfType<PlayerObjectHolder>();
        player = holder.gameObject;
        player.transform.position = at;
        // The animator controller's state behaviour: leaving the search state sends SEARCH_FINISH (bound to the proxy
        // as the proxy's Start, run already, binds it).
        searchState = ScriptableObject.CreateInstance<AnimationStateEventProxy>();
        searchState.eventType = AnimationConfig.EVENT.SEARCH_FINISH;
        player.GetComponent<Animator>().behaviours = new StateMachineBehaviour[] { searchState };
        searchState.SetTarget(player.GetComponent<BDAnimationEventProxy>());
        tree = player.GetComponent<BehaviorTree>();
        tree.SetVariable("weaponType", weaponType);
        brain = GameScenes.PlayerBrain;
        pop = Task<PlayerPopNextCommandBD>();
        pop.brain = brain;
        pop.weaponType = weaponType;
        hasTarget = Task<IsCommandTargetNotNull>();
        near = Task<IsNearTarget>();
        turn = Task<TurnFaceToTargetBD>();
        wall = Task<IsHitDoorOrWallBD>();
        (between = Task<IsHitDoorOrWallBD>()).raycastType = IsHitDoorOrWallBD.RAYCAST_TYPE.ATTACK_BETWEEN;
        (move = Task<MoveOrStopActorBD>()).isMove = true;
        stop = Task<StopActorMoveWhenReturn>();
        quitSearch = Quitting(BDConfig.EVENT.SEARCH_COMMAND_QUIT);
        quitAttack = Quitting(BDConfig.EVENT.PLAY_ATTACK_COMMAND_QUIT);
        searchAnimation = Task<IsPlaySearchAnimationBD>();
        enterSearch = Task<SendPlayerEnterSearchNotify>();
        var trigger = Task<AnimationTriggerBD>();
        trigger.trigger = AnimationConfig.TRIGGER.playSearchTrigger;
        searchTrigger = trigger;
        (searchLoading = Task<SendEventBD>()).eventKey = BDConfig.EVENT.START_PLAY_SEARCH_LOADING;
        searchLoading.isSendNotify = true;
        (searchFinish = Task<AnimationWaitForEventBD>()).eventKey = AnimationConfig.EVENT.SEARCH_FINISH;
        beaten = Task<BeatenThenBreak>();
        search = Task<SearchItemBD>();
        attackMoveArg = Task<SetMoveArgDuringAttack>();
        inRange = Task<IsInAttackRange>();
        haveBullet = Task<IsHaveBullet>();
        aim = Task<PlayerAttackAimBD>();
        enterAttack = Task<SendPlayerEnterAttackNotify>();
        attack = Task<PlayerAttackTargetBD>();
        throwItem = Task<ThrowItemActionBD>();
        eat = Task<EatItemActionBD>();
        changeWeapon = Task<ChangeWeaponActionBD>();
    }

    SendEventWhenReturnBD Quitting(BDConfig.EVENT key)
    {
        var task = Task<SendEventWhenReturnBD>();
        (task.eventKey, task.isSendNotify) = (key, true);
        return task;
    }

    public PlayerCommandArgBD Command => holder.CurrentCommand;

    public T Task<T>() where T : Task, new()
    {
        var task = new T();
        task.Bind(tree);
        task.OnAwake();
        return task;
    }

    // One frame: the tree's tick, then the engine's frame.
    public void Frame(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            if (brain.OnUpdate() == Status.Success || done)
            {
                pop.OnUpdate();
                stage = 0;
            }
            done = Run(Command) != Status.Running;
            EngineHost.Step();
        }
    }

    public void Seconds(float seconds) => Frame(Mathf.CeilToInt(seconds * 60));

    Status Run(PlayerCommandArgBD command)
    {
        switch (command.commandType)
        {
            case PlayerCommandArgBD.COMMAND_TYPE.MOVE: return Walk();
            case PlayerCommandArgBD.COMMAND_TYPE.EXPLORE: return Returned(quitSearch, Explore());
            case PlayerCommandArgBD.COMMAND_TYPE.ATTACK: return Returned(quitAttack, Attack());
            case PlayerCommandArgBD.COMMAND_TYPE.THROW_ITEM: return throwItem.OnUpdate();
            case PlayerCommandArgBD.COMMAND_TYPE.USE_ITEM: return eat.OnUpdate();
            case PlayerCommandArgBD.COMMAND_TYPE.CHANGE_WEAPON: return changeWeapon.OnUpdate();
            case PlayerCommandArgBD.COMMAND_TYPE.IDEL:
                Returned(stop, Status.Success);
                return Status.Running;
            default: return Status.Success;
        }
    }

    // A decorator's part when its child returns.
    static Status Returned(Decorator decorator, Status status)
    {
        if (status == Status.Running) return status;
        decorator.OnChildExecuted(status);
        status = decorator.Decorate(status);
        decorator.OnEnd();
        return status;
    }

    // Walk to the command's target under StopActorMoveWhenReturn: Success near it, Failure without a target or
    // facing a wall.
    Status Walk()
    {
        if (hasTarget.OnUpdate() == Status.Failure) return Returned(stop, Status.Failure);
        if (near.OnUpdate() == Status.Success) return Returned(stop, Status.Success);
        turn.OnUpdate();
        if (wall.OnUpdate() == Status.Success) return Returned(stop, Status.Failure);
        move.OnUpdate();
        return Status.Running;
    }

    Status Explore()
    {
        if (stage == 0)
        {
            var walk = Walk();
            if (walk != Status.Success) return walk;
            enterSearch.OnUpdate();
            beaten.OnStart();
            stage = searchAnimation.OnUpdate() == Status.Success ? 2 : 1;
            if (stage == 2)
            {
                searchTrigger.OnUpdate();
                searchLoading.OnUpdate();
                searchFinish.OnStart();
            }
        }
        if (beaten.OnUpdate() == Status.Failure) return Status.Failure;
        if (stage == 2 && searchFinish.OnUpdate() == Status.Running) return Status.Running;
        return search.OnUpdate();
    }

    // Walk into weapon range, then aim and hit again and again while the target lives.
    Status Attack()
    {
        if (stage == 0)
        {
            attackMoveArg.OnUpdate();
            stage = 1;
        }
        if (hasTarget.OnUpdate() == Status.Failure) return Status.Failure;
        if (stage == 1)
        {
            if (inRange.OnUpdate() == Status.Failure) return Walk() == Status.Failure ? Status.Failure : Status.Running;
            Returned(stop, Status.Success);
            if (between.OnUpdate() == Status.Success || haveBullet.OnUpdate() == Status.Failure) return Status.Failure;
            enterAttack.OnUpdate();
            aim.OnStart();
            stage = 2;
        }
        if (aim.OnUpdate() == Status.Running) return Status.Running;
        attack.OnUpdate();
        stage = 1;
        return Status.Running;
    }
}

// A stand-in enemy for the host's scenes: tagged BadGuy on the Actor layer, it keeps the hits it receives.
public class Dummy : MonoBehaviour, IAttackableObject
{
    public int blood = 100;
    public readonly System.Collections.Generic.List<HitInfoData> hits = new System.Collections.Generic.List<HitInfoData>();

    public static Dummy At(float x)
    {
        var go = new GameObject("Dummy") { tag = "BadGuy", layer = LayerMask.NameToLayer("Actor") };
        go.transform.position = new Vector3(x, 0, 0);
        var box = go.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, 0.8f);
        box.size = new Vector2(0.6f, 1.6f);
        return go.AddComponent<Dummy>();
    }

    public void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        hits.Add(_hitInfo);
        blood -= _hitInfo.attackValue;
    }

    public bool IsDead() => blood <= 0;
    public GameObject target => gameObject;
}
