/*
 * Sends ZOMBIE_FOUND_ENEMEY carrying the static PlayerObjectHolder.self component and succeeds. It
 * fails when no player holder exists.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class ZombieSetPlayerAsTarget : BehaviorDesigner.Runtime.Tasks.Action 
{
	public ZombieSetPlayerAsTarget()
	{
		
	}
	
	public override TaskStatus OnUpdate()
	{
		if (PlayerObjectHolder.self != null)
		{
			Owner.SendEvent(BDConfig.EVENT.ZOMBIE_FOUND_ENEMEY.ToString(), PlayerObjectHolder.self);			
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;

	}
}
