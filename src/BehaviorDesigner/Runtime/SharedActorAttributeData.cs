/*
 * Lets an ActorAttributeData be held as a shared behaviour tree variable, with an implicit
 * conversion that wraps a plain value.
 */
using System;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedActorAttributeData : SharedVariable<ActorAttributeData>
    {
        public static implicit operator SharedActorAttributeData(ActorAttributeData value) { return new SharedActorAttributeData { Value = value }; }
    }
}
