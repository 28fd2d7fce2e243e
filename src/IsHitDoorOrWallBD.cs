/*
 * Casts one ray from the actor's position along its facing direction against the
 * "PhysicStaicBlock" layer and succeeds when anything is hit. BODY_RAY uses hitPhysicTestRange as
 * the length. ATTACK_BETWEEN uses the horizontal gap to currentAttackTarget, so it tests for a
 * block between the actor and its target.
 */
using System;
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

[TaskCategory("Game/Logic")]
public class IsHitDoorOrWallBD : BehaviorDesigner.Runtime.Tasks.Conditional
{

	public enum RAYCAST_TYPE
	{
		BODY_RAY,
		ATTACK_BETWEEN
	}

	public RAYCAST_TYPE raycastType;
	
	private LayerMask mSearchLayer;

	private PlayerObjectHolder mBodyObjectHolder;
	private RaycastHit2D[] mResults;

	public IsHitDoorOrWallBD()
	{
	}

	public override void OnAwake()
	{
		mBodyObjectHolder = GetComponent<PlayerObjectHolder>();
		mSearchLayer = 1 << LayerMask.NameToLayer("PhysicStaicBlock");
		// A single slot is enough because only whether there is any hit matters, and reusing the
		// buffer avoids an allocation each tick.
		mResults = new RaycastHit2D[1];
	}

	override
	public TaskStatus OnUpdate()
	{
		var actorRayCastDir = BDUtils.GetCurrentFaceDirV2(transform, mBodyObjectHolder.metaActorProperty.originalFaceTo);
		var myPos = transform.position;
		var hitCount = 0;
		switch (raycastType)
		{
			case RAYCAST_TYPE.BODY_RAY:
				hitCount = Physics2D.RaycastNonAlloc(new Vector2(myPos.x,myPos.y), actorRayCastDir, mResults, mBodyObjectHolder.metaActorProperty.hitPhysicTestRange, mSearchLayer);
				break;
			case RAYCAST_TYPE.ATTACK_BETWEEN:
				// Worked example: a target at x 10 and the actor at x 4 give a ray length of 6.
				hitCount = Physics2D.RaycastNonAlloc(new Vector2(myPos.x,myPos.y), actorRayCastDir, mResults,
					Mathf.Abs(mBodyObjectHolder.CurrentCommand.currentAttackTarget.transform.position.x - myPos.x),
					mSearchLayer);
				break;
			default:
				// Any raycastType other than the two handled values throws.
				throw new ArgumentOutOfRangeException();
		}


		return hitCount > 0 ? TaskStatus.Success : TaskStatus.Failure;
	}
}
