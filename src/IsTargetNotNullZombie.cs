/*
 * A conditional that succeeds when the current command holds a target of the chosen type and fails
 * when it is null. The ZombieObjectHolder is cached in OnAwake.
 */
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

public class IsTargetNotNullZombie : BehaviorDesigner.Runtime.Tasks.Conditional
{
    public BDConfig.ZOMBIE_TARGET_TYPE targetType;
    private ZombieObjectHolder mZombieObjectHolder;

    public override void OnAwake()
    {
        mZombieObjectHolder = GetComponent<ZombieObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        GameObject target = mZombieObjectHolder.CurrentCommand.GetTargetByType(targetType);
        return target != null ? TaskStatus.Success : TaskStatus.Failure;
    }
}
