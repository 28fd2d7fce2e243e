/*
 * A sleep option row keyed by level and index, with its costs, gains and buff time.
 */
using UnityEngine;

[System.Serializable]
public class MetaWorkshopSleepInfo  {

    public int level = 0;
    public int index = 0;
    public int timeCost = 0;
    public int hungryCost = 0;
    public int gainEnergyPercent = 0;
    public int gainBloodPercent = 0;
    public int sleepBuffTime = 0;
}
