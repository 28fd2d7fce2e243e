/*
 * A Behavior Designer shared variable holding an ExternalBehavior. The implicit conversion wraps a
 * plain value so it can be assigned directly.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class SharedExternalTree : SharedVariable<ExternalBehavior>
{
    public static implicit operator SharedExternalTree(ExternalBehavior value)
    {
        return new SharedExternalTree {Value = value};
    }
}
