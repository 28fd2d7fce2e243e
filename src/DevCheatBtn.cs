/*
 * Debug buttons that add 300 blood, energy or hunger, each capped at the matching maximum by
 * PlayerProperty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevCheatBtn : MonoBehaviour
{
    public void OnClickAddBloodBtn()
    {
        VoManger.instance.playerVo.property.AddBlood(300);
    }

    public void OnClickAddEnergyBtn()
    {
        VoManger.instance.playerVo.property.AddEnergy(300);
    }

    public void OnClickAddHungryBtn()
    {
        VoManger.instance.playerVo.property.AddHungry(300);
    }

    /// <summary>
    /// Raises maxBlood directly by 1000, then adds far more blood than needed so it clamps to the
    /// new maximum: a maximum of 200 becomes 1200 and blood ends at 1200.
    /// </summary>
    public void OnClickAddMaxBloodBtn()
    {
        var property = VoManger.instance.playerVo.property;

        property.maxBlood += 1000;
        VoManger.instance.playerVo.property.AddBlood(10000);
    }

}
