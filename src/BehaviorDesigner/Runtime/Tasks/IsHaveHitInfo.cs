/*
 * A conditional that succeeds when the shared hit info list exists and holds at least one entry. A
 * null list counts as empty.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("检测攻击列表是否为空")]
    public class IsHaveHitInfo : Conditional
    {
        public SharedHitInfoDataList variable;
        public override TaskStatus OnUpdate()
        {
            if (variable.Value != null && variable.Value.Count > 0)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }

        public override void OnReset()
        {
            // Unbinds the shared variable itself rather than emptying the list it points to.
            variable = null;
        }
    }
}
