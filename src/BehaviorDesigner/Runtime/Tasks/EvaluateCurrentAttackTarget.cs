/*
 * Picks the shared attackTarget from the shared aimTarget. If the aim target's x is within attack
 * range on either side, it becomes the attack target. Otherwise a ray is cast toward its side up
 * to the chase range. The first actor-tagged hit not behind an obstacle becomes the target, and it
 * need not be the aim target. On failure attackTarget keeps its old value.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("CopyEngine")]
	[TaskDescription("在攻击&追击模式下设置当前的AttackTarget")]
	public class EvaluateCurrentAttackTarget : Action 
	{
		[Tooltip("检测的层级")]
		public LayerMask								searchLayer;
		[Tooltip("包含以下Tag的目标会被检测")]
		public List<GlobalConfig.ALL_TAG>				actorTagList;
		[Tooltip("碰到如下Tag的物品则跳过后续的检测(视线被阻挡)")]
		public List<GlobalConfig.ALL_TAG>				obstacleTagList;
		
		public SharedGameObject							aimTarget;
		public SharedGameObject							attackTarget;
		public SharedActorAttributeData					vo;

		public override TaskStatus OnUpdate()
		{
			if (aimTarget == null || aimTarget.Value == null)
			{
				return TaskStatus.Failure;
			}

			if (IsAimTargetInAttackRange())
			{
				attackTarget.Value = aimTarget.Value;
			}
			else
			{
				Vector3 chaseDirV3 = aimTarget.Value.transform.position.x - transform.position.x > 0 ? Vector3.right : Vector3.left;
				var target = BDUtils.FindFirstAttackableTarget(transform, chaseDirV3
					, vo.Value.GetRangeByType(ActorAttributeData.RANGE_TYPE.CHEASE_RANGE)
					, false, searchLayer, actorTagList, obstacleTagList, false);

				if (target != null)
				{
					attackTarget.Value = target;
				}
				else
				{
					Debug.LogWarning("Can't find any target in chase range");
					return TaskStatus.Failure;
				}
			}

			return TaskStatus.Success;
		}

		private bool IsAimTargetInAttackRange()
		{
			float attackRange = vo.Value.GetRangeByType(ActorAttributeData.RANGE_TYPE.ATTACK_RANGE);
			
			float aimPosX = aimTarget.Value.transform.position.x;
			float selfPosX = transform.position.x;

			// Vector3.zero is ignored in both-direction mode, which compares only the x distance;
			// e.g. range 3, aim x 7, self 5 gives 2 ≤ 3.
			return BDUtils.IsTargetInRange(aimPosX, selfPosX, attackRange, Vector3.zero, true);
		}
	}
}
