/*
 * Spawns the alert prefab under alertPH with zero local offset so it follows that anchor. A new
 * instance is created every time the task runs, and it returns Success.
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombiePlayAlertEffectBD : BehaviorDesigner.Runtime.Tasks.Action {

	private ZombieObjectHolder mObjectHolder;
	
	public ZombiePlayAlertEffectBD()
	{
		
	}
	
	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ZombieObjectHolder>();
	}
	
	public override TaskStatus OnUpdate()
	{
		var alertEffect = GameObject.Instantiate(mObjectHolder.AlertPerfab);
		alertEffect.transform.parent = mObjectHolder.alertPH;
		// Assigning parent keeps the world position, so the local position is reset afterwards to
		// sit on the anchor.
		alertEffect.transform.localPosition = Vector3.zero;
		
		return TaskStatus.Success;
	}
}
