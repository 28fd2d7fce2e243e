/*
 * A conditional that treats a shared bool like an animator trigger. It succeeds while the bool is
 * true and then clears it one frame later, so the value fires once instead of staying set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("同Animation中的Trigger,用一个Boolean和True判等,相等后再设置回来")]
    public class IsTrigger : Conditional
    {
        public SharedBool trigger;

        public override TaskStatus OnUpdate()
        {
            if (trigger.Value)
            {
                // The reset waits one frame (yield return null), so other tasks that read the bool
                // in the same frame still see true.
                StartCoroutine(ResetValue());
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }

        public override void OnReset()
        {
            // Relies on SharedBool's implicit conversion from bool, which replaces the variable
            // with a new one holding false.
            trigger = false;
        }

        public IEnumerator ResetValue()
        {
            yield return null;
            trigger.Value = false;
        }
    }
}
