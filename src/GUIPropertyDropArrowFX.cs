/*
 * Shows a drop arrow through the Animator bool "isShow" for 1.5 seconds after the chosen player
 * property (blood, hunger or energy) goes down between two frames. Each Update compares the
 * current value with the last frame's value and restarts the timer on a drop. The bool is written
 * only when visibility changes.
 */
using UnityEngine;

public class GUIPropertyDropArrowFX : MonoBehaviour
{
    private const float DROP_ARROW_SHOW_TIME = 1.5f;
    public enum PROPERTY_TYPE
    {
        BLOOD,
        HUNGRY,
        ENERGY
    }

    public PROPERTY_TYPE type;

    private Animator mAnimator;

    private bool isShow;

    private int mLastCheckPropertyValue;

    private int mPropertyValue
    {
        get
        {
            switch (type)
            {
                case PROPERTY_TYPE.BLOOD:
                    return VoManger.instance.playerVo.property.currentBlood;
                case PROPERTY_TYPE.ENERGY:
                    return VoManger.instance.playerVo.property.currentEnergy;
                case PROPERTY_TYPE.HUNGRY:
                    return VoManger.instance.playerVo.property.currentHungry;
                default:
                    // Any unlisted type reads as 0.
                    return 0;
            }
        }
    }
    private float mLastShowTime;
    
    // Use this for initialization
    void Start()
    {
        // Starting at float.MinValue makes the elapsed time huge, so the arrow begins hidden. The
        // -1 start means the first frame counts as a drop only if the property is below -1.
        mLastShowTime = float.MinValue;
        mLastCheckPropertyValue = -1;
        isShow = false;
        mAnimator = GetComponent<Animator>();
        mAnimator.SetBool("isShow", isShow);
    }

    // Update is called once per frame
    void Update()
    {
        // Only a decrease restarts the timer. A value that keeps dropping every frame keeps the
        // arrow shown.
        if (mPropertyValue < mLastCheckPropertyValue)
        {
            mLastShowTime = Time.time;
        }

        bool currentShow = false;
        // A drop at time 10.0 keeps the arrow shown until Time.time passes 11.5.
        if (Time.time - mLastShowTime > DROP_ARROW_SHOW_TIME)
        {
            currentShow = false;
        }
        else
        {
            currentShow = true;
        }

        mLastCheckPropertyValue = mPropertyValue;
        if (currentShow != isShow)
        {
            isShow = currentShow;
            mAnimator.SetBool("isShow", isShow);
        }
    }
}
