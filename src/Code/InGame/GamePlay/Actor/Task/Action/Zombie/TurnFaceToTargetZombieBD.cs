/*
 * Flips the zombie's x scale so it faces the command target of the chosen type, and fails when no
 * such target exists.
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Task.Action.Zombie
{
	public class TurnFaceToTargetZombieBD : BehaviorDesigner.Runtime.Tasks.Action
	{
		public BDConfig.ZOMBIE_TARGET_TYPE targetType;

		private ZombieObjectHolder bodyObjectHolder;

		public TurnFaceToTargetZombieBD()
		{
		}

		public override void OnAwake()
		{
			bodyObjectHolder = GetComponent<ZombieObjectHolder>();
		}

		override
		public TaskStatus OnUpdate()
		{
			var target = bodyObjectHolder.CurrentCommand.GetTargetByType(targetType);
			if (target == null) return TaskStatus.Failure;
			
			// Worked example: originalFaceTo LEFT gives -1, and a target to the right gives +1, so
			// the x scale becomes -1. A target at exactly the same x counts as being on the left.
			var targetSide = target.transform.position.x - transform.position.x > 0 ? 1 : -1;
			var newFaceTo = bodyObjectHolder.metaActorProperty.originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT ? -1 : 1;
			newFaceTo *= targetSide;

			// Overwrites the whole scale, so the x and y magnitudes become exactly 1.
			transform.localScale = new Vector2(newFaceTo, 1);
			return TaskStatus.Success;
		}
	}
}
