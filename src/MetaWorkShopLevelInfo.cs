/*
 * One workshop upgrade level from config, with its type, level, time, energy and item costs.
 */
using UnityEngine;

[System.Serializable]
public class MetaWorkShopLevelInfo
{
    /// <summary>
    /// Food,Tool,Bed
    /// </summary>
    public string type;
    public int level = 0;
    public int timeCost = 0;
    public int energyCost = 0;
    public MetaCombineInfo[] itemCost = null;
}
