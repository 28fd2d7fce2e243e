/*
 * Moves the zombie straight to the aim target's y while keeping its own x and z, in one tick.
 * Example: a zombie at (4, 1) with target y 6 ends at (4, 6).
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombiePortalSameFloorWithAimTarget : BehaviorDesigner.Runtime.Tasks.Action {

	private ZombieObjectHolder mZombieObjectHolder;

	public ZombiePortalSameFloorWithAimTarget()
	{
		
	}
	
	public override void OnAwake()
	{
		mZombieObjectHolder = GetComponent<ZombieObjectHolder>();
	}
	
	public override TaskStatus OnUpdate()
	{
		var targetPos = transform.position;
		targetPos.y = mZombieObjectHolder.CurrentCommand.aimTarget.transform.position.y;
		transform.position = targetPos;
		return TaskStatus.Success;
	}
}
