/*
 * Holds an actor's blood value, which SubBlood lowers by the absolute amount and never lets drop
 * below zero.
 */
using System;

[Serializable]
public class ActorVo : BuildingStuffVoBasic
{
    public int blood = 0;
    
   
    public ActorVo()
    {
    }

    public void SubBlood(int _subNum)
    {
        blood -= Math.Abs(_subNum);
        blood = Math.Max(0, blood);
    }
}
