/*
 * Succeeds when the horizontal gap to actorCommand's target position is at most
 * CurrentCommand.stopDistance, ignoring y. Example: a gap of 0.4 with stopDistance 0.5 gives
 * Success.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

[TaskCategory("Game/Logic")]
public class IsNearTarget : BehaviorDesigner.Runtime.Tasks.Conditional {

	private PlayerObjectHolder mObjectHolder;

	public IsNearTarget()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<PlayerObjectHolder>();
	}

	override
	public TaskStatus OnUpdate()
	{
		bool result = Math.Abs(mObjectHolder.actorCommand.TargetPosV3.x - transform.position.x) <= mObjectHolder.CurrentCommand.stopDistance;
		return result ? TaskStatus.Success : TaskStatus.Failure;
	}
}
