/*
 * Holds a list of HitInfoData as a shared behaviour tree variable, converting implicitly from a
 * plain list.
 */
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedHitInfoDataList : SharedVariable<List<HitInfoData>>
    {
        public static implicit operator SharedHitInfoDataList(List<HitInfoData> value) { return new SharedHitInfoDataList { Value = value }; }
    }
}
