/*
 * Turns the current command's search item flag IsPlayUseInteractiveItemAnimation into Success or
 * Failure so the tree can branch on it.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class IsPlaySearchAnimationBD : BehaviorDesigner.Runtime.Tasks.Conditional
{
	private PlayerObjectHolder mObjectHolder;

	public IsPlaySearchAnimationBD()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<PlayerObjectHolder>();
	}

	override
	public TaskStatus OnUpdate()
	{
		var hasAnimation = mObjectHolder.CurrentCommand.searchItem.IsPlayUseInteractiveItemAnimation;
		return hasAnimation ? TaskStatus.Success : TaskStatus.Failure;
	}
}
