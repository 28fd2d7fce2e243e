/*
 * A conditional that succeeds only when a current command is set and its type equals runType. A
 * missing or empty command always fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("是否执行后续的命令")]
    public class IsRunCommand : Conditional
    {
        public SharedActorCommand currentCommand;
        public ActorCommand.TYPE runType;

        public override TaskStatus OnUpdate()
        {
            if (currentCommand == null || currentCommand.Value == null)
            {
                return TaskStatus.Failure;
            }

            return currentCommand.Value.type == runType ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
