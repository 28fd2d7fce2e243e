/*
 * Behaviour-tree action that sets currentCommand to the command popped from the shared stack. When
 * the stack is empty, it uses the IDEL command made in OnStart instead. It always succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("CopyEngine")]
	[TaskDescription("Pop出下一个Command")]
	public class PopNextCommand : Action
	{
		public SharedActorCommandStack commandStack;
		public SharedActorCommand currentCommand;
		
		private ActorCommand idelCommand;

		public override void OnStart()
		{
			idelCommand = new ActorCommand();
			idelCommand.type = ActorCommand.TYPE.IDEL;
		}

		public override TaskStatus OnUpdate()
		{
			if (commandStack.Value.Count > 0)
			{
				currentCommand.Value = commandStack.Value.Pop();
			}
			else
			{
				currentCommand.Value = idelCommand;
			}

			return TaskStatus.Success;
		}
	}
}
