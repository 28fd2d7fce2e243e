/*
 * Behaviour-tree action that sets the aim trigger once per run, then stays Running until more than
 * attackCoolDown seconds have passed since the last success. When that happens it stamps the time
 * and succeeds. OnAwake stamps the time too, so the first run waits a full cooldown. Example:
 * cooldown 2 and last success at 10 means an update at 12.0 keeps running, while one at 12.05
 * succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("CopyEngine")]
	[TaskDescription("一直瞄准目标,直到CoolDown时间结束")]
	public class AimAttackUntilCoolDown : Action
	{
		public SharedActorAttributeData vo;

		private Animator	mAnimator;
		private float		mLastAttackTime;
		private bool		mIsAlreadyChangeToCoolDown;
		
		public override void OnAwake()
		{
			mAnimator			= gameObject.GetComponent<Animator>();
			mLastAttackTime		= Time.time;
			Debug.Log("OnAwake called");
		}

		public override void OnStart()
		{
			mIsAlreadyChangeToCoolDown = false;
			Debug.Log("Last attack time is : " + mLastAttackTime + " cool down is: " + vo.Value.attackCoolDown);
		}

		public override TaskStatus OnUpdate()
		{
			if (mIsAlreadyChangeToCoolDown == false)
			{
				mIsAlreadyChangeToCoolDown = true;
				// Pending triggers are cleared first, so only the aim trigger stays queued.
				foreach (var param in mAnimator.parameters)
				{
					if (param.type == AnimatorControllerParameterType.Trigger)
					{
						mAnimator.ResetTrigger(param.name);
					}
				}
				mAnimator.SetTrigger(AnimationConfig.TRIGGER.playAttackAimTrigger.ToString());
			}
			
			if (Time.time - mLastAttackTime > vo.Value.attackCoolDown)
			{
				mLastAttackTime = Time.time;
				return TaskStatus.Success;
			}

			return TaskStatus.Running;
		}
	}
}
