/*
 * A conditional that succeeds while the referenced WitchSwitchSleepSober has IsSober set, and
 * fails otherwise. Target has to be assigned in the inspector.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class IsDuringSober : BehaviorDesigner.Runtime.Tasks.Conditional
{
    public WitchSwitchSleepSober Target;
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        return Target.IsSober?BehaviorDesigner.Runtime.Tasks.TaskStatus.Success:BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
    }
}
