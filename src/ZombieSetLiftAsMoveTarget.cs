/*
 * Looks for a "Lift"-tagged collider on the "Special" layer along horizontal rays one unit above
 * the zombie, right first, then left. The first lift found is stored as currentMoveToTarget and
 * the task succeeds. When neither side has a lift it fails and leaves currentMoveToTarget
 * unchanged.
 */
using System;
using System.Linq;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombieSetLiftAsMoveTarget : BehaviorDesigner.Runtime.Tasks.Action {

	private ZombieObjectHolder mZombieObjectHolder;
	private LayerMask mLiftCheckLayer;
	
	public ZombieSetLiftAsMoveTarget()
	{
		
	}
	
	public override void OnAwake()
	{
		mZombieObjectHolder = GetComponent<ZombieObjectHolder>();
		mLiftCheckLayer = 1 << LayerMask.NameToLayer("Special");
	}
	
	public override TaskStatus OnUpdate()
	{
		var detectPos = new Vector2(transform.position.x, transform.position.y);
		detectPos.y++;
		
		// The infinite length lets a lift anywhere along the row count.
		RaycastHit2D[] resultArray = Physics2D.RaycastAll(detectPos, Vector2.right, float.PositiveInfinity, mLiftCheckLayer);

		var firstLift = FindLift(resultArray);
		if (firstLift == null)
		{
			resultArray = Physics2D.RaycastAll(detectPos, Vector2.left, float.PositiveInfinity, mLiftCheckLayer);
			firstLift = FindLift(resultArray);
		}
		
		// Returning before the assignment keeps the earlier move target on failure.
		if (firstLift == null)
		{
			return TaskStatus.Failure;
		}

		mZombieObjectHolder.CurrentCommand.currentMoveToTarget = firstLift;
		return TaskStatus.Success;
	}

	private GameObject FindLift(RaycastHit2D[] _resultArray)
	{
		return _resultArray.Where(t => t.collider.tag == "Lift")
			.Select(t => t.collider.gameObject)
			.FirstOrDefault();
	}
}
