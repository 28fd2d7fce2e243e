/*
 * A conditional that latches any 2D collision with an object whose tag is in checkTagList. It then
 * succeeds on every update until the task ends.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("检测当前目标是否和某个类型的物品发生接触,用于撞墙和撞门时候停止移动")]
    public class IsHitObjectWithTag : Conditional
    {
        [Tooltip("检测的层级")]
        public LayerMask searchLayer;
        [Tooltip("包含以下Tag的目标会被检测")]
        public List<GlobalConfig.ALL_TAG> checkTagList;
        /// <summary>
        /// Set only by the collision callback and cleared only in OnEnd. A single contact keeps the
        /// task succeeding for the rest of its run.
        /// </summary>
        private bool isHit = false;

        public override TaskStatus OnUpdate()
        {
            return isHit ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnEnd()
        {
            // Clearing here means each new run of the task starts as not hit. A contact from a
            // previous run does not carry over.
            isHit = false;
        }


        public override void OnCollisionEnter2D(Collision2D collision)
        {
            // Only the collision-enter event sets the flag. An object that is already touching
            // when the task starts is not noticed until it collides again.
            if (BDUtils.IsInTagList(collision.gameObject.tag, checkTagList))
            {
                isHit = true;
            }
        }


        public override void OnReset()
        {

        }
    }
}
