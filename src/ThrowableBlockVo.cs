/*
 * A building stuff record for a throwable block, carrying only blood.
 */
using System;

[Serializable]
public class ThrowableBlockVo : BuildingStuffVoBasic
{
    public int blood = 0;
}
