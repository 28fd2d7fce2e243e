/*
 * Behavior tree action that sets CurrentCommand's targetKind to ATTACK and its stopDistance to the
 * weapon's attackRange, so a range of 1.5 gives a stopDistance of 1.5. It always succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class SetMoveArgDuringAttack : Action
{
    private PlayerObjectHolder mObjectHolder;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<PlayerObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        var currentCommand = mObjectHolder.CurrentCommand;
        currentCommand.targetKind = PlayerCommandArgBD.TARGET_KIND.ATTACK;
        currentCommand.stopDistance = currentCommand.weaponMeta.attackRange;
        return TaskStatus.Success;
    }
}
