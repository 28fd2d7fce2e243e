/*
 * Shows one of the player's blood, hunger or energy pairs as "current/max" text and a fill bar.
 * Update polls the values every frame and redraws only when the current or max value differs from
 * the last check.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPropertyProgressBar : MonoBehaviour
{
    public enum TYPE
    {
        BLOOD, HUNGRY, ENEGRY
    }
    public Image progress;
    public TYPE type;
    public CETextField valueTF;

    private int mLastCheckCurrentValue;
    private int mLastCheckMaxValue;

    private int nowCurrentValue
    {
        get
        {
            switch (type)
            {
                case TYPE.BLOOD:
                    return (int)VoManger.instance.playerVo.property.currentBlood;
                case TYPE.ENEGRY:
                    return (int)VoManger.instance.playerVo.property.currentEnergy;
                case TYPE.HUNGRY:
                    return (int)VoManger.instance.playerVo.property.currentHungry;
            }
            // Any other type falls back to 1.
            return 1;
        }
    }

    private int nowMaxValue
    {
        get
        {
            switch (type)
            {
                case TYPE.BLOOD:
                    return (int)VoManger.instance.playerVo.property.maxBlood;
                case TYPE.ENEGRY:
                    return (int)VoManger.instance.playerVo.property.maxEnergy;
                case TYPE.HUNGRY:
                    return (int)VoManger.instance.playerVo.property.maxHungry;
            }
            return 1;
        }
    }

    private void Start()
    {
        // -1 makes the first Update redraw unless a value is itself -1.
        mLastCheckCurrentValue = mLastCheckMaxValue = -1;
    }

    private void Update()
    {
        if(mLastCheckCurrentValue != nowCurrentValue || mLastCheckMaxValue != nowMaxValue)
        {
            mLastCheckCurrentValue = nowCurrentValue;
            mLastCheckMaxValue = nowMaxValue;
            RefreshDisplay();
        }
    }

    private void RefreshDisplay()
    {
        valueTF.text = mLastCheckCurrentValue + "/" + mLastCheckMaxValue;
        // Any running fill tween is stopped so the new one starts from the bar's present fill.
        progress.DOKill();
        // Example: 30 of 120 tweens the fill to 0.25 over 0.2 seconds; the int casts above drop
        // fractions, so 29.9 is shown as 29.
        progress.DOFillAmount((float)mLastCheckCurrentValue / (float)mLastCheckMaxValue, 0.2f);
    }
}
