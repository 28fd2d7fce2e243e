/*
 * A decorator that lets its child run until the child returns, then clears IsMoveActorBySpeed on
 * the actor's ActorBTObjectHolderBasic and passes the child's status through. The same
 * Inactive-or-Running gate as the event decorator blocks a rerun until OnEnd.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

[TaskCategory("Game/Logic")]
public class StopActorMoveWhenReturn : Decorator
{
    private ActorBTObjectHolderBasic mBodyObjectHolder;
    private TaskStatus executionStatus;

    public override void OnAwake()
    {
        mBodyObjectHolder = GetComponent<ActorBTObjectHolderBasic>();
    }

    public override bool CanExecute()
    {
        return executionStatus == TaskStatus.Inactive || executionStatus == TaskStatus.Running;
    }

    public override void OnChildExecuted(TaskStatus childStatus)
    {
        executionStatus = childStatus;
    }

    public override TaskStatus Decorate(TaskStatus status)
    {
        // This runs for success and failure alike, so speed-driven movement stops whichever way
        // the child ends.
        mBodyObjectHolder.IsMoveActorBySpeed = false;
        return status;
    }

    public override void OnEnd()
    {
        executionStatus = TaskStatus.Inactive;
    }
}
