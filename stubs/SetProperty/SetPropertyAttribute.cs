// Stand-in for the "SetProperty" inspector add-on: marks a serialized field whose named property setter the editor
// calls when the field is changed in the inspector (nothing to do at run time).
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class SetPropertyAttribute : PropertyAttribute
{
    public SetPropertyAttribute(string propertyName) { }
}
