/*
 * Returns the actor command's IsHaveCommandTarget flag as Success or Failure. It looks up the
 * holder by its base type, so a derived holder component on the object also matches.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class IsCommandTargetNotNull : BehaviorDesigner.Runtime.Tasks.Conditional {

	private ActorBTObjectHolderBasic mObjectHolder;

	public IsCommandTargetNotNull()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ActorBTObjectHolderBasic>();
	}

	override
	public TaskStatus OnUpdate()
	{
		return mObjectHolder.actorCommand.IsHaveCommandTarget ? TaskStatus.Success : TaskStatus.Failure;
	}
}
