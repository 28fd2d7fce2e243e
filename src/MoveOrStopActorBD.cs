/*
 * Behavior tree action that copies isMove into IsMoveActorBySpeed on the actor's
 * ActorBTObjectHolderBasic and succeeds in the same tick.
 */
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Game/Logic")]
public class MoveOrStopActorBD : Action
{
    public bool isMove;

    private Code.InGame.GamePlay.Actor.Common.ObjectHolder.ActorBTObjectHolderBasic mBodyObjectHolder;

    public override void OnAwake()
    {
        mBodyObjectHolder = GetComponent<Code.InGame.GamePlay.Actor.Common.ObjectHolder.ActorBTObjectHolderBasic>();
    }

    public override TaskStatus OnUpdate()
    {
        mBodyObjectHolder.IsMoveActorBySpeed = isMove;
        return TaskStatus.Success;
    }
}
