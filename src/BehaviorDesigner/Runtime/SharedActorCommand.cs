/*
 * Wraps an ActorCommand as a shared behaviour tree variable, converting implicitly from a plain
 * command.
 */
using System;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedActorCommand : SharedVariable<ActorCommand>
    {
        public static implicit operator SharedActorCommand(ActorCommand value) { return new SharedActorCommand { Value = value }; }
    }
}
