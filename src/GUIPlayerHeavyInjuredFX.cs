/*
 * Sets the Animator bool "isShow" while the player's blood is above zero and at most 20% of max.
 * For example, 20 of 100 shows and 21 does not. The animator is written only when the value
 * changes.
 */
using UnityEngine;

public class GUIPlayerHeavyInjuredFX : MonoBehaviour
{
    private Animator mAnimator;

    private bool isShow;

    // Use this for initialization
    void Start()
    {
        isShow = false;
        mAnimator = GetComponent<Animator>();
        mAnimator.SetBool("isShow", isShow);
    }

    // Update is called once per frame
    void Update()
    {
        bool currentIsShow = false;
        PlayerProperty property = VoManger.instance.playerVo.property;
        // At 0 blood or below the flag stays false, so a dead player gets no warning.
        if (property.currentBlood > 0)
        {
            // The float casts avoid integer division, which would give 0 for every value under
            // max.
            currentIsShow = ((float) property.currentBlood/(float) property.maxBlood)<=0.2f;
        }

        if (currentIsShow != isShow)
        {
            isShow = currentIsShow;
            mAnimator.SetBool("isShow", isShow);
        }
    }
    
    
}
