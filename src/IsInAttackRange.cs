/*
 * Succeeds when the horizontal gap to the command target position is at most the weapon's
 * attackRange. Vertical distance is ignored. Example: target x 7, self x 4, range 3 gives 3 <= 3,
 * so Success.
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

[TaskCategory("Game/Logic/Attack")]
public class IsInAttackRange : BehaviorDesigner.Runtime.Tasks.Conditional {

	private PlayerObjectHolder mObjectHolder;

	public IsInAttackRange()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<PlayerObjectHolder>();
	}

	override
	public TaskStatus OnUpdate()
	{
		bool result = Math.Abs(mObjectHolder.CurrentCommand.TargetPosV3.x - transform.position.x) <= mObjectHolder.CurrentCommand.weaponMeta.attackRange;
		return result ? TaskStatus.Success : TaskStatus.Failure;
	}
}
