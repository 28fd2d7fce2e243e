/*
 * Behavior tree action that broadcasts notify::playerEnterAttack with
 * CurrentCommand.currentAttackTarget as its payload, then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class SendPlayerEnterAttackNotify : Action
{
    private PlayerObjectHolder mObjectHolder;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<PlayerObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::playerEnterAttack",
            mObjectHolder.CurrentCommand.currentAttackTarget);
        return TaskStatus.Success;
    }
}
