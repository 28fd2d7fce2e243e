/*
 * Searches for the first attackable collider between the zombie and its command target of the
 * given type. It casts horizontal rays from one unit above the zombie toward the target, over a
 * distance capped by chaseRange when that range is positive. The first hit whose tag belongs to
 * the zombie's side list is stored as currentAttackTarget and the task succeeds. With no match it
 * fails and leaves that target null.
 */
using System;
using System.Linq;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

[TaskCategory("Game/Logic")]
public class FindFirstAttableTargetZombieBD : BehaviorDesigner.Runtime.Tasks.Action {

	public LayerMask RayCastLayer;
	public BDConfig.ZOMBIE_TARGET_TYPE targetType;
	
	private ZombieObjectHolder mZombieObjectHolder;

	private GlobalConfig.ALL_TAG[] mGoodGuyAttackTags;
	private GlobalConfig.ALL_TAG[] mBadGuyAttackTags;
	

	public FindFirstAttableTargetZombieBD()
	{
	}

	public override void OnAwake()
	{
		mZombieObjectHolder = GetComponent<ZombieObjectHolder>();

		// Any holder whose tag is not "GoodGuy" uses this list.
		mBadGuyAttackTags = new[] {GlobalConfig.ALL_TAG.GoodGuy, GlobalConfig.ALL_TAG.Door, GlobalConfig.ALL_TAG.RoadBlock};
		mGoodGuyAttackTags = new[] {GlobalConfig.ALL_TAG.BadGuy};
	}
	
	public override TaskStatus OnUpdate()
	{
		var attackTarget = mZombieObjectHolder.CurrentCommand.GetTargetByType(targetType);
		
		Vector2 dir = attackTarget.transform.position.x - transform.position.x > 0 ? Vector2.right : Vector2.left;
		// Worked example: a target 8 units away with chaseRange 5 gives a ray length of 5. A
		// chaseRange of 0 or less means no cap.
		float distance = Mathf.Abs(attackTarget.transform.position.x - transform.position.x);
		if (mZombieObjectHolder.metaActorProperty.chaseRange > 0)
		{
			distance = Mathf.Min(distance, mZombieObjectHolder.metaActorProperty.chaseRange);
		}
		
		RaycastHit2D[] resultArray = Physics2D.RaycastAll(new Vector2(transform.position.x, transform.position.y + 1), dir, distance, RayCastLayer);

		// Cleared before the scan so a failure never leaves a stale target behind.
		mZombieObjectHolder.CurrentCommand.currentAttackTarget = null;
		foreach (var hit in resultArray)
		{
			var hitTag = hit.collider.tag;
			if (!IsInAttableTagList(hitTag)) continue;
			
			mZombieObjectHolder.CurrentCommand.currentAttackTarget = hit.collider.gameObject;
			return TaskStatus.Success;			
		}

		return TaskStatus.Failure;
	}
	
	private bool IsInAttableTagList(string _tag)
	{
		// Tags are compared as strings against the enum names, so the collider tags must spell
		// those names exactly.
		var targetTagArray = mZombieObjectHolder.tag == "GoodGuy" ? mGoodGuyAttackTags : mBadGuyAttackTags;

		return targetTagArray.Any(eachAttableTag => _tag == eachAttableTag.ToString());
	}
}
