/*
 * Replaces a dead zombie with a chest. It spawns the chest prefab at the zombie's position and
 * scale and runs the chest's first-time creation. It then destroys the zombie object and removes
 * the zombie's vo from the current building's active stuff.
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombieDieBodyTurnToChestBD : BehaviorDesigner.Runtime.Tasks.Action {

	private ZombieObjectHolder mObjectHolder;
	public ZombieDieBodyTurnToChestBD()
	{
		
	}
	
	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ZombieObjectHolder>();
	}
	
	public override TaskStatus OnUpdate()
	{
		var chestObj = GameObject.Instantiate(mObjectHolder.DiedBodyChestPrefab);
		chestObj.transform.position = transform.position;
		chestObj.transform.localScale = transform.localScale;
		var chestCmp = chestObj.GetComponent<SceneActiveCreateStuffBasic>();
		chestCmp.FirstTimeCreate();
		
		// Destroy is deferred until the end of the frame, so the next line can still read
		// mObjectHolder.vo.
		GameObject.Destroy(gameObject);
		VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(mObjectHolder.vo);
		return TaskStatus.Success;
	}
}
