/*
 * A building stuff record for a door, with blood and an isOpen flag.
 */
using System;

[Serializable]
public class DoorStuffVo : BuildingStuffVoBasic
{
    public int blood = 0;
    public bool isOpen = false;
}
