/*
 * A building stuff record naming the prefab ID of a target to create.
 */
using System;

[Serializable]
public class RandomTargetCreateVo : BuildingStuffVoBasic
{
    public string targetPrefabID;
}
