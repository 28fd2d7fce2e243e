/*
 * A serializable Behavior Designer shared variable holding a PlayerCommandArgBD. The implicit
 * conversion wraps a plain value for direct assignment.
 */
using System;
using BehaviorDesigner.Runtime;
using UnityEngine;

[Serializable]
public class SharedPlayerCommandArgBD : SharedVariable<PlayerCommandArgBD>
{
    public static implicit operator SharedPlayerCommandArgBD(PlayerCommandArgBD value)
    {
        return new SharedPlayerCommandArgBD {Value = value};
    }
}
