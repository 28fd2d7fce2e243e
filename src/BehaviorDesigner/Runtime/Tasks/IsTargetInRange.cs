/*
 * A conditional that tests whether a target lies within a range along x, measured from the actor
 * and depending on its facing. The target can be a shared GameObject or a shared Vector2 position,
 * chosen by aimType. The range comes either from the actor's attribute data or from a local shared
 * float. Optionally it also requires both points to stand on the same floor. The floor check
 * raycasts down from each point onto static block geometry and compares where the rays land.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("目标是否在指定范围内")]
    public class IsTargetInRange : Conditional
    {
        public BDConfig.AIM_TYPE aimType = BDConfig.AIM_TYPE.TARGET;
        [Tooltip("当前角色的Vo")]
        public SharedActorAttributeData vo;
        [Tooltip("需要检测的Range类型")]
        public ActorAttributeData.RANGE_TYPE rangeType;
        [Tooltip("待检测目标")]
        public SharedGameObject target;
        [Tooltip("待检测坐标")]
        public SharedVector2 targetPosV2;
        [Tooltip("是否双方向检测(如果为False则只检测面朝方向)")]
        public bool isBothDirection;
        [Tooltip("是否使用本地的Range变量,用于探索时候判断离探索物品的距离")]
        public bool isUseLocalRangeVariable;
        [Tooltip("本地的Range变量,在探索时候 该值指定里探索物品的距离")]
        public SharedFloat localRangeVariable;

        [Tooltip("是否检测检测 目标点和玩家在同一楼层")]
        public bool isCheckSameFloor;

        public override TaskStatus OnUpdate()
        {

            // Only the TARGET mode needs a live GameObject. In any other mode the stored position
            // is used and is never null-checked.
            if (aimType == BDConfig.AIM_TYPE.TARGET)
            {
                if (target == null || target.Value == null)
                    return TaskStatus.Failure;
            }

            // The local range variable lets a command supply its own distance, for example how
            // close to get to an item, in place of the actor's configured ranges.
            float range = isUseLocalRangeVariable ? localRangeVariable.Value : vo.Value.GetRangeByType(rangeType);
            var currentDir = BDUtils.GetCurrentFaceDir(transform, vo.Value.originalFaceTo);
            var success = BDUtils.IsTargetInRange(GetTargetPosX(), transform.position.x, range, currentDir, isBothDirection); 

            // The floor check runs only after the x test has passed, so actors out of range never
            // pay for the raycasts.
            if (success && isCheckSameFloor)
            {
                int layerMaskBlock = 0;
                CEAttribute.SetAttribute(ref layerMaskBlock, LayerMask.NameToLayer("PhysicStaicBlock"));

                // Both rays go straight down at most 10 units. A point more than 10 units above
                // any static block has no floor and fails the check.
                var hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.down, 10, layerMaskBlock);

                var targetHit = Physics2D.Raycast(new Vector2(GetTargetPosX(), GetTargetPosY()), Vector2.down, 10, layerMaskBlock);

                // A RaycastHit2D converts to false when it hit no collider, so missing floor under
                // either point counts as not on the same floor.
                if (hit == false || targetHit == false)
                {
                    return TaskStatus.Failure;
                }
                else
                {
                    // Floors count as the same when their hit heights differ by at most 1.5 units.
                    // For example, a floor at y 0.0 under the actor and 2.0 under the target
                    // differ by 2.0, which fails.
                    if (Mathf.Abs(hit.point.y - targetHit.point.y) > 1.5f)
                    {
                        Debug.Log("Self: " + hit.point.y + " Target: " + targetHit.point.y + " Abs: " + Mathf.Abs(hit.point.y - targetHit.point.y));
                        return TaskStatus.Failure;
                    }
                }
            }

            return success ? TaskStatus.Success : TaskStatus.Failure;
        }

        /// <summary>
        /// Both position helpers follow the same aimType choice, so x and y always come from the
        /// same source.
        /// </summary>
        private float GetTargetPosX()
        {
            if (aimType == BDConfig.AIM_TYPE.TARGET)
                return target.Value.transform.position.x;
            return targetPosV2.Value.x;
        }

        private float GetTargetPosY()
        {
            if (aimType == BDConfig.AIM_TYPE.TARGET)
                return target.Value.transform.position.y;
            return targetPosV2.Value.y;
        }
    }
}
