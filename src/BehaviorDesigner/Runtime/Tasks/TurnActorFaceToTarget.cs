/*
 * An action that flips an actor horizontally so it faces a target object or a target position. It
 * does this through the sign of the x local scale, taking into account which way the sprite faces
 * by default. OnStart caches the Rigidbody2D of the resolved object and records the absolute x
 * scale. OnUpdate then rebuilds the scale from that size so repeated flips never change it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("将目标朝向指定位置或者目标,方便做后续的条件检测")]
    public class TurnActorFaceToTarget : Action
    {
        [Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
        public SharedGameObject targetGameObject;
        public BDConfig.AIM_TYPE aimType = BDConfig.AIM_TYPE.TARGET;
        [Tooltip("当前角色的Vo")]
        public SharedActorAttributeData vo;
        [Tooltip("待检测目标")]
        public SharedGameObject target;
        [Tooltip("待检测坐标")]
        public SharedVector2 targetPosV2;
        private GameObject prevGameObject;
        private Rigidbody2D rigidbody2D;
        private float mDefaultScale;

        public override void OnStart()
        {
            var go = GetDefaultGameObject(targetGameObject.Value);
            if (go != prevGameObject)
            {
                this.rigidbody2D = go.GetComponent<Rigidbody2D>();
                this.prevGameObject = go;
            }
            // Taking the absolute value means a start while the actor is already flipped still
            // records the real size, not a negative one.
            mDefaultScale = Mathf.Abs(go.transform.localScale.x);
        }


        public override TaskStatus OnUpdate()
        {
            if (aimType == BDConfig.AIM_TYPE.TARGET)
            {
                if (target == null || target.Value == null)
                    return TaskStatus.Failure;
            }

            // The sign is +1 only when the target is strictly to the right. A target at the same x
            // counts as left.
            var sign = (GetTargetPosX() - rigidbody2D.transform.position.x) > 0 ? 1 : -1;
            // The original facing turns "target is right" into the right scale sign. For example,
            // an actor whose art faces left, with the target to the right, gives -1 × 1 = -1, so x
            // is negated and it now faces right.
            var actorFaceToNum = vo.Value.originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT ? -1 : 1;
            actorFaceToNum *= sign;
            // The y scale is also set from the recorded x size, so a non-uniform scale on the
            // actor becomes uniform after the first turn.
            rigidbody2D.transform.localScale = new Vector2(mDefaultScale * actorFaceToNum, mDefaultScale);
            return TaskStatus.Success;
        }

        private float GetTargetPosX()
        {
            if (aimType == BDConfig.AIM_TYPE.TARGET)
                return target.Value.transform.position.x;
            return targetPosV2.Value.x;
        }

    }
}
