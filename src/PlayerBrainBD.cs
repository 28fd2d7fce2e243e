/*
 * Acts as the player's behaviour-tree condition. Sub-handlers and input events push commands onto
 * a stack, and a flag records that something new arrived. OnUpdate succeeds once per push, and a
 * pop task then takes the command from the stack. Setup builds the object holder and the handlers,
 * then queues a CHANGE_WEAPON command. A death notification detaches the handlers and destroys the
 * player.
 */
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using Code.InGame.GamePlay.Actor.New.Brain.ChangeWeapon;
using Code.InGame.GamePlay.Actor.New.Brain.EatOrThrowItem;
using Code.InGame.GamePlay.Actor.New.Brain.FlyMessage;
using Code.InGame.GamePlay.Actor.New.Brain.SimpleMove;
using Code.InGame.GamePlay.Actor.New.Brain.SearchItem;

[TaskCategory("Game/Brain")]
[TaskDescription("玩家的大脑,用于接收外部传来的消息.然后产生Command")]
public class PlayerBrainBD : Conditional
{
    [HideInInspector] public PlayerObjectHolder bodyObjectHolder;
    [HideInInspector] public Transform playerTransform;
    
    /// <summary>
    /// Holds at most two commands, because every push clears it first.
    /// </summary>
    private Stack<PlayerCommandArgBD> mPlayerCommandStack;
    /// <summary>
    /// Set by each push and cleared by the next OnUpdate, so the tree branches once per new
    /// command.
    /// </summary>
    private bool mIsHaveNewCommand;
    /// <summary>
    /// This is the last command popped. It can be kept on the stack under a new command.
    /// </summary>
    private PlayerCommandArgBD mCurrentCommand;
    
    //处理子程序
    private PlayerBrainHandleChangeWeapon mSubChangeWeaponHandler;
    private PlayerBrainHandleEatOrThrowItem mSubEadhEatOrThrowItemHandler;
    private PlayerBrainHandleVoPropertyChange mSubVoPropertyChangeHandler;
    private PlayerBrainHandleSimpleMove mSubSimpleMoveHandler;
    private PlayerBrainHandleSearchItem mSubSearchItemHandler;
    private PlayerBrainHandleAttackZombie mSubAttackZombieHandler;

    private PlayerBeatenHandler mBeatenHandler;

    public override void OnAwake()
    {
        bodyObjectHolder = this.GetComponent<PlayerObjectHolder>();
        // The holder is set up before the handlers, because the handlers read bodyObjectHolder
        // (for example its Animator and effect anchors).
        bodyObjectHolder.Initialize();
        playerTransform = transform;

        mPlayerCommandStack = new Stack<PlayerCommandArgBD>();

        //处理子程序
        mSubChangeWeaponHandler = new PlayerBrainHandleChangeWeapon();
        mSubChangeWeaponHandler.Initialize(this);

        mSubEadhEatOrThrowItemHandler = new PlayerBrainHandleEatOrThrowItem();
        mSubEadhEatOrThrowItemHandler.Initialize(this);

        mSubVoPropertyChangeHandler = new PlayerBrainHandleVoPropertyChange();
        mSubVoPropertyChangeHandler.Initialize(this);

        mSubSimpleMoveHandler = new PlayerBrainHandleSimpleMove();
        mSubSimpleMoveHandler.Initialize(this);

        mSubSearchItemHandler = new PlayerBrainHandleSearchItem();
        mSubSearchItemHandler.Initialize(this);

        mSubAttackZombieHandler = new PlayerBrainHandleAttackZombie();
        mSubAttackZombieHandler.Initialize(this);

        mBeatenHandler = new PlayerBeatenHandler();
        mBeatenHandler.Initialize(this);

        // This listener is removed when the player dies.
        CopyEngineFacade.NOTIFY.AddListener("notify::InGameNotifyPlayerDied", OnReceivePlayerDiedNotify);

        //默认命令
        var defaultCommandArg = new PlayerCommandArgBD
        {
            commandType = PlayerCommandArgBD.COMMAND_TYPE.CHANGE_WEAPON,
        };
        // Queues CHANGE_WEAPON so the first tick has a command to pop.
        PushNewCommand(defaultCommandArg, false);
    }

    public override TaskStatus OnUpdate()
    {
        // The flag is consumed, so repeated ticks fail until the next push.
        if (mIsHaveNewCommand==false)
        {
            return TaskStatus.Failure;
        }
        mIsHaveNewCommand = false;
        return TaskStatus.Success;
    }

    public PlayerCommandArgBD PopAndRunNextCommand()
    {
        // An empty stack returns null, which the caller replaces with an idle command.
        mCurrentCommand = mPlayerCommandStack.Count > 0 ? mPlayerCommandStack.Pop() : null;
        return mCurrentCommand;
    }

    public void PushNewCommand(PlayerCommandArgBD _newCommand, bool _isCaheRuningCommand)
    {
        mIsHaveNewCommand = true;
        // Each push discards everything pending. With the keep flag set, the running command goes
        // under the new one and resumes after it. Example: during MOVE, pushing X with true gives
        // the order X, then MOVE.
        mPlayerCommandStack.Clear();
        if (_isCaheRuningCommand && mCurrentCommand != null)
        {
            mPlayerCommandStack.Push(mCurrentCommand);
        }

        // A null command still raises the flag, and it can leave the stack empty or holding only
        // the kept command.
        if (_newCommand != null)
        {
            mPlayerCommandStack.Push(_newCommand);
        }
    }

    /// <summary>
    /// The brain and its handlers unsubscribe from global notifications and touch events before the
    /// object is destroyed, so their callbacks stop reaching this brain.
    /// </summary>
    private void OnReceivePlayerDiedNotify()
    {
        // Unsubscribing here stops a second death notice from running this again.
        CopyEngineFacade.NOTIFY.RemoveListener("notify::InGameNotifyPlayerDied", OnReceivePlayerDiedNotify);
        //退化子程序
        mSubChangeWeaponHandler.Dispose();
        mSubEadhEatOrThrowItemHandler.Dispose();
        mSubVoPropertyChangeHandler.Dispose();
        mSubSimpleMoveHandler.Dispose();
        mSubSearchItemHandler.Dispose();
        mSubAttackZombieHandler.Dispose();

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
