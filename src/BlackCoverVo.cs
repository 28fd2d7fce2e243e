/*
 * A building stuff record that adds only an isHide flag.
 */
using System;

[Serializable]
public class BlackCoverVo : BuildingStuffVoBasic
{
    public bool isHide;
}
