/*
 * Behaviour-tree action that walks an actor sideways toward a target object or, without one, a
 * fixed point. OnStart resolves the acting object, caches its Rigidbody2D and records its unsigned
 * scale. Each update faces the sprite toward the aim x and sets velocity to moveSpeedX that way.
 * It never finishes on its own, and fails only when the body is missing or TARGET mode has no
 * target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("CopyEngine")]
	[TaskDescription("设置目标的物理加速度,从而让目标移动")]
	public class KeepMoveActor : Action
	{
		public BDConfig.AIM_TYPE						aimType;
		public SharedActorAttributeData					vo;
		
		[Tooltip("向着哪个目标移动")]
		public SharedGameObject							moveToTarget;
		[Tooltip("移动到哪个点")]
		public SharedVector2							moveToPosV2;
		// The GameObject that the task operates on. Null means the owner.
		[Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
		public SharedGameObject							targetGameObject;

		// Cache the rigidbody component
		private UnityEngine.Rigidbody2D 				rigidbody2D;
		/// <summary>
		/// The object the cached rigidbody came from; the lookup repeats only when this changes.
		/// </summary>
		private GameObject 								prevGameObject;

		private Vector2									moveSpeedV2;
		private float									mDefaultScale;
        
		public override void OnStart()
		{
			var currentGameObject = GetDefaultGameObject(targetGameObject.Value);
			if (currentGameObject != prevGameObject)
			{
				rigidbody2D = currentGameObject.GetComponent<Rigidbody2D>();
				prevGameObject = currentGameObject;
			}

			moveSpeedV2 = Vector2.zero;
			mDefaultScale = Mathf.Abs(currentGameObject.transform.localScale.x);
		}

		public override TaskStatus OnUpdate()
		{
			if (rigidbody2D == null)
			{
				Debug.LogWarning("Rigidbody2D is null");
				return TaskStatus.Failure;
			}

			if (aimType == BDConfig.AIM_TYPE.TARGET && (moveToTarget == null || moveToTarget.Value == null))
			{
				return TaskStatus.Failure;
			}

			// When the aim x equals the body's x, the direction is -1, so the actor keeps moving
			// left.
			float moveDirX	= GetAimPosX() - rigidbody2D.transform.position.x > 0 ? 1 : -1;

			// Example: left-facing art (-1) moving right (+1) gives -1, which mirrors the sprite
			// to face right. Assigning a Vector2 sets scale z to 0.
			float imgFlipX	= vo.Value.originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT ? -1 : 1;
			imgFlipX *= moveDirX;
			rigidbody2D.transform.localScale = new Vector2(mDefaultScale * imgFlipX, mDefaultScale);

			// y stays 0 from OnStart, so vertical velocity is overwritten with 0 on every update.
			moveSpeedV2.x	= moveDirX * vo.Value.moveSpeedX;
			rigidbody2D.velocity = moveSpeedV2;
			
			return TaskStatus.Running;
		}

		public override void OnEnd() { }

		public override void OnReset()
		{
			targetGameObject = null;
		}

		private float GetAimPosX()
		{
			// A set target wins even when aimType is not TARGET.
			if (moveToTarget != null && moveToTarget.Value != null)
			{
				return moveToTarget.Value.transform.position.x;
			}
			return moveToPosV2.Value.x;
		}
	}
}
