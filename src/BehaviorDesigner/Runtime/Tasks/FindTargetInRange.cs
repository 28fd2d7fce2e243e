/*
 * A conditional that looks for the first attackable target within one of the actor's configured
 * ranges. It takes the facing direction from the transform and the actor's original facing, and
 * the distance from the range type. It passes these with the layer mask, tag lists and flags to
 * BDUtils.FindFirstAttackableTarget. It succeeds only when a target is found and can store that
 * target in a shared variable.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("找寻在方位内的目标")]
    [TaskIcon("DarkCanSeeObjectIcon.png")]
    public class FindTargetInRange : Conditional
    {
        [Tooltip("当前角色的Vo")]
        public SharedActorAttributeData vo;
        [Tooltip("需要检测的Range类型")]
        public ActorAttributeData.RANGE_TYPE rangeType;
        [Tooltip("检测的层级")]
        public LayerMask searchLayer;
        [Tooltip("检测到的目标(第一个目标)存储位置,如果为空则忽略")]
        public SharedGameObject returnedObject;
        [Tooltip("是否只使用RayCast方法,检测到碰撞(忽略Tag检测 直接返回. 用于移动中是否碰墙或者陷阱的快速检测))")]
        public bool isOnlyCheckFirstOne;
        [Tooltip("碰到如下Tag的物品则跳过后续的检测(视线被阻挡)")]
        public List<GlobalConfig.ALL_TAG> obstacleTagList;
        [Tooltip("是否双方向检测(如果为False则只检测面朝方向)")]
        public bool isBothDirection = true;
        [Tooltip("包含以下Tag的目标会被检测")]
        public List<GlobalConfig.ALL_TAG> actorTagList;

        public override void OnStart()
        {

        }

        public override TaskStatus OnUpdate()
        {
            // The direction is worked out on each update rather than cached, so a flip of the
            // actor between ticks is taken into account.
            var currentDir = BDUtils.GetCurrentFaceDir(transform, vo.Value.originalFaceTo);
            var target = BDUtils.FindFirstAttackableTarget(transform, currentDir, vo.Value.GetRangeByType(rangeType), isBothDirection, searchLayer, actorTagList, obstacleTagList, isOnlyCheckFirstOne);

            // The result is written even when it is null, so a target stored by an earlier tick is
            // cleared when nothing is found now.
            if (returnedObject != null)
            {
                returnedObject.Value = target;
            }
            return target == null ? TaskStatus.Failure : TaskStatus.Success;
        }
    }
}
