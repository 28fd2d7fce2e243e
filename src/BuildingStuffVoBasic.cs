using System;
using UnityEngine;

[Serializable]
public class BuildingStuffVoBasic
{
    /// <summary>
    /// If empty string use default or will use scene initial resource prefab.
    /// </summary>
    public string prefabID = string.Empty;
    /// <summary>
    /// Just set from runtime, will not save into disk.But it's the only way to modify building staff .SO PLEASE SET IT
    /// </summary>
    public string UID = string.Empty;

    public Vector3 posV3;
    public Vector3 localScaleV3;
}
