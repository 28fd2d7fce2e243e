/*
 * A conditional that fails only when the actor's bullet count is exactly zero. Any other value,
 * including a negative one, counts as having bullets.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("是否有子弹剩余")]
    public class IsHaveBullet : Conditional
    {
        public SharedActorAttributeData vo;

        public override TaskStatus OnUpdate()
        {
            if (vo.Value.bulletNum == 0)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }
}
