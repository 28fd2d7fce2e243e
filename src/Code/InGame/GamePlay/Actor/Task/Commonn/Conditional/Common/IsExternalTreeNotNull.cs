/*
 * Succeeds only when the shared external tree is set and is not the "BD/Dummy" placeholder
 * resource; otherwise it fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityString;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Task.Commonn.Conditional.Common
{
	public class IsExternalTreeNotNull : BehaviorDesigner.Runtime.Tasks.Conditional
	{
		public SharedExternalTree tree;

		private ExternalBehavior mDummy;

		public IsExternalTreeNotNull()
		{
		}

		public override void OnAwake()
		{
			// The placeholder is loaded once, and the check compares tree.Value against this
			// loaded object.
			mDummy = CopyEngineFacade.RES.GetRes<ExternalBehavior>("BD/Dummy");
		}

		override
		public TaskStatus OnUpdate()
		{
			if (tree.Value == null || tree.Value == mDummy)
			{
				return TaskStatus.Failure;
			}

			return TaskStatus.Success;
		}
	}
}
