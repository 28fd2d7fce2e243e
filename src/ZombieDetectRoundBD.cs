/*
 * Looks for an enemy within viewRange along a horizontal line half a unit above the zombie,
 * checking right first and then left. If the first match has no Wall- or Door-tagged collider on
 * "PhysicStaicBlock" between it and the zombie, it sends ZOMBIE_FOUND_ENEMEY with that object. The
 * task returns Success in every case, so callers learn the result from the event, not the status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombieDetectRoundBD : BehaviorDesigner.Runtime.Tasks.Action {
	
	private ZombieObjectHolder mObjectHolder;
	private LayerMask mActorCheckLayer;
	private LayerMask mPhysicCheckLayer;

	public ZombieDetectRoundBD()
	{
		
	}
	
	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ZombieObjectHolder>();
		mActorCheckLayer = 1 << LayerMask.NameToLayer("Actor");
		mPhysicCheckLayer = 1 << LayerMask.NameToLayer("PhysicStaicBlock");
	}
	
	public override TaskStatus OnUpdate()
	{
		var actorProperty = mObjectHolder.metaActorProperty;
		var detectPos = new Vector2(transform.position.x, transform.position.y);
		detectPos.y += 0.5f;
		
		RaycastHit2D[] resultArray = Physics2D.RaycastAll(detectPos, Vector2.right, actorProperty.viewRange, mActorCheckLayer);		
		var firstTraget = FindFirtAttableTarget(resultArray);

		// The left side is scanned only when the right side gave no enemy.
		if (firstTraget == null)
		{
			resultArray = Physics2D.RaycastAll(detectPos, Vector2.left, actorProperty.viewRange, mActorCheckLayer);		
			firstTraget = FindFirtAttableTarget(resultArray);
		}


		if (firstTraget == null)
		{
			return TaskStatus.Success;			
		}


		var posDiff = firstTraget.transform.position - transform.position;
		
		// Worked example: an enemy at x 12 and the zombie at x 9 give direction (1, 0) and length
		// 3, cast from the raised detect point.
		resultArray = Physics2D.RaycastAll(detectPos, new Vector2(posDiff.x, 0).normalized, Mathf.Abs(posDiff.x), mPhysicCheckLayer);		
		if (!IsHaveWallOrDoor(resultArray))
		{
			Owner.SendEvent(BDConfig.EVENT.ZOMBIE_FOUND_ENEMEY.ToString(), firstTraget);            
		}
				
		return TaskStatus.Success;
	}
	
	

	private GameObject FindFirtAttableTarget(IEnumerable<RaycastHit2D> _resultArray)
	{
		// Any holder tag other than "BadGuy" makes "BadGuy" the enemy tag.
		var enemeyTag = mObjectHolder.tag == "BadGuy" ? "GoodGuy" : "BadGuy";

		return _resultArray.Where(t => t.collider.tag == enemeyTag)
			.Select(t => t.collider.gameObject)
			.FirstOrDefault();
	}
	
	
	private static bool IsHaveWallOrDoor(IEnumerable<RaycastHit2D> _resultArray)
	{
		// Only the "Wall" and "Door" tags block the view; other colliders on the layer are
		// ignored.
		return _resultArray.Any(hit => hit.collider.tag == "Wall" || hit.collider.tag == "Door");
	}
}
