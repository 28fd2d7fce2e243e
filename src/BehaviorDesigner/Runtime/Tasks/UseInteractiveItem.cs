/*
 * An action that makes this actor use a target object through its IInteractiveable component,
 * passing its own GameObject as the user. It fails when the target is missing or has no such
 * component.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("使用可交互的物品")]
    public class UseInteractiveItem : Action
    {
        public SharedGameObject target;

        public override TaskStatus OnUpdate()
        {
            if (target != null && target.Value != null)
            {
                IInteractiveable interactiveItem = target.Value.GetComponent<IInteractiveable>();
                if (interactiveItem != null)
                {
                    interactiveItem.Interactive(this.gameObject);
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}
