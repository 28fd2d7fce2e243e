using System;

[Serializable]
public class LightSwitchVo : BuildingStuffVoBasic
{
    /// <summary>
    /// true if is on ,false if off. off will kill player
    /// </summary>
    public bool isOn = false;

    /// <summary>
    /// when switch off true ,because LightLogic need at least 5 second to finish the LIGHT OUT. So when WORKING we should not revert it.....
    /// </summary>
    public bool isWorking = false;
}
