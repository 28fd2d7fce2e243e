/*
 * Flips the actor's x scale to face actorCommand's target position and always succeeds. Example:
 * originalFaceTo RIGHT gives +1, and a target to the left gives -1, so the x scale becomes -1. An
 * equal x counts as left.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

[TaskCategory("Game/Logic")]
public class TurnFaceToTargetBD : BehaviorDesigner.Runtime.Tasks.Action 
{
	private ActorBTObjectHolderBasic bodyObjectHolder;

	public TurnFaceToTargetBD()
	{
		
	}

	public override void OnAwake()
	{
		bodyObjectHolder = GetComponent<ActorBTObjectHolderBasic>();
	}

	public override TaskStatus OnUpdate()
	{
		var targetSide = bodyObjectHolder.actorCommand.TargetPosV3.x - transform.position.x > 0 ? 1 : -1;
		var newFaceTo = bodyObjectHolder.metaActorProperty.originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT ? -1 : 1;
		newFaceTo *= targetSide;

		transform.localScale = new Vector2(newFaceTo, 1);
		return TaskStatus.Success;
	}
}
