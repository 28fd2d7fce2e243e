/*
 * A conditional that checks whether the current attack target is still the first attackable target
 * in the direction of the aim target, within chase range. It fails when either shared target is
 * missing. It also fails when the search finds nothing or finds some other object first, which
 * tells the tree to pick a new target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks
{
    public class IsNoNeedChangeAttackTarget : Conditional
    {
        public SharedActorAttributeData vo;
        public SharedGameObject attackTarget;
        public SharedGameObject aimTarget;
        [Tooltip("检测的层级")]
        public LayerMask searchLayer;
        [Tooltip("碰到如下Tag的物品则跳过后续的检测(视线被阻挡)")]
        public List<GlobalConfig.ALL_TAG> obstacleTagList;
        [Tooltip("包含以下Tag的目标会被检测")]
        public List<GlobalConfig.ALL_TAG> actorTagList;
 
        public override TaskStatus OnUpdate()
        {
            if (attackTarget == null || attackTarget.Value == null || aimTarget == null || aimTarget.Value == null)
            {
                return TaskStatus.Failure;
            }

            // Direction comes only from the x positions. The aim target must be strictly to the
            // right to search right, so an equal x searches left.
            var currentDir = aimTarget.Value.transform.position.x - transform.position.x > 0 ? Vector3.right : Vector3.left;
            // The search is one-directional (isBothDirection is false) and does not stop at the
            // first hit, so obstacles and tag filters decide which target comes first.
            var target = BDUtils.FindFirstAttackableTarget(transform, currentDir, vo.Value.GetRangeByType(ActorAttributeData.RANGE_TYPE.CHEASE_RANGE), false, searchLayer, actorTagList, obstacleTagList, false);

            if (target != null)
            {
                return target == attackTarget.Value ?  TaskStatus.Success: TaskStatus.Failure;
            }

            return TaskStatus.Failure;
        }
    }
}
