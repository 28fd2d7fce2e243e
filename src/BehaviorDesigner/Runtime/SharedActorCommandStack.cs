/*
 * Shares a stack of ActorCommand objects between behaviour tree tasks, with an implicit conversion
 * that wraps a stack in a new shared variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedActorCommandStack : SharedVariable<Stack<ActorCommand>>
    {
        public static implicit operator SharedActorCommandStack(Stack<ActorCommand> value) { return new SharedActorCommandStack { Value = value }; }
    }

}
