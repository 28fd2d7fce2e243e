/*
 * Acts as the zombie's behaviour-tree condition. Handlers push commands onto a stack, and OnUpdate
 * succeeds once after any push so that a pop task can take the top command. The stack is not
 * cleared on a push, so commands pile up until they are popped or CleanCommandStack runs. Awake
 * sets up the holder and the beaten proxy, then runs the overridable setup that registers the
 * enemy-detect handler.
 */
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using Code.InGame.GamePlay.Actor.Common.Command;
using Code.InGame.GamePlay.Actor.Common.BeatenProxy;
using Code.InGame.GamePlay.Actor.Brain.Zombie.Idel;

public class ZombieBrainBD : Conditional
{
    public ZombieCommandArgBD CurrentCommand { get; private set; }
    
    [HideInInspector] public ZombieObjectHolder objectHolder;

    private bool mIsHaveNewCommand;
    private Stack<ZombieCommandArgBD> mAllCommandStack;

    private ZombieIdelDetectHandler mIdelDetectHandler;

    private ZombieBeatenProxy mBeatenHandler;

    public override void OnAwake()
    {
        objectHolder = this.GetComponent<ZombieObjectHolder>();
        // The holder is set up before the beaten proxy, which is given this brain and can read
        // objectHolder from it.
        objectHolder.Initialize();

        mBeatenHandler = this.GetComponent<ZombieBeatenProxy>();
        mBeatenHandler.Initialize(this);

        mAllCommandStack = new Stack<ZombieCommandArgBD>();
        DoInitialize();
    }

    /// <summary>
    /// Subclasses can override this to register other handlers. Without a call to the base, the
    /// enemy-detect handler is not created.
    /// </summary>
    protected virtual void DoInitialize()
    {
        mIdelDetectHandler = new ZombieIdelDetectHandler();
        mIdelDetectHandler.Initialize(this);
    }

    public override TaskStatus OnUpdate()
    {
        if (mIsHaveNewCommand == false)
        {
            return TaskStatus.Failure;
        }
        mIsHaveNewCommand = false;

        return TaskStatus.Success;
    }

    public ZombieCommandArgBD PopAndRunNextCommand()
    {
        // Returns null when the stack is empty. The pop task then uses an idle command.
        CurrentCommand = mAllCommandStack.Count > 0 ? mAllCommandStack.Pop() : null;
        return CurrentCommand;
    }

    public void CleanCommandStack()
    {
        mAllCommandStack.Clear();
    }

    public void PushNewCommand(ZombieCommandArgBD _newCommand)
    {
        mIsHaveNewCommand = true;
        // Every push stays stacked, so the last one pushed runs first. Example: pushing
        // CHASE_ATTACK and then ALERT runs ALERT first.
        mAllCommandStack.Push(_newCommand);
    }
}
