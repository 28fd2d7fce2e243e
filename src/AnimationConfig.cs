/*
 * Declares three enums of animation constants: states, animator trigger numbers and animation
 * event codes.
 */
using UnityEngine;

/// <summary>
/// 动画配置
/// </summary>
public class AnimationConfig
{
    public enum STATUS
    {
        /// <summary>
        /// STATUS starts at 1, so a default STATUS value (0) matches no named member.
        /// </summary>
        IDEL = 0x01,
        ATTACK = 0x02,
        MOVE = 0x03,
        BEATEN = 0x04,
    }

    public enum TRIGGER
    {
        /// <summary>
        /// Trigger values run from 0 to 10 with no gaps.
        /// </summary>
        playBeatenTrigger = 0,
        playIdelTrigger = 1,
        playAttackTrigger = 2,
        playWalkTrigger = 3,
        playAlertTrigger = 4,
        playSearchTrigger = 5,
        playThrowTrigger = 6,
        playAttackAimTrigger = 7,
        playEatTrigger = 8,
        playDiedTrigger = 9,
        playSkillTrigger = 10,
    }

    public enum EVENT
    {
        /// <summary>
        /// NONE is 0, the default value of an EVENT field that was never set.
        /// </summary>
        NONE = 0x00,
        IDEL_FINISH = 0x01,
        ATTACK_FINISH = 0x02,
        MOVE_FINSH = 0x03,
        BEATN_FINSH = 0x04,
        ALERT_FINISH = 0x05,
        SEARCH_FINISH = 0x06,
        TRIGERR_ATTACK = 0x07,
        TRIGGER_THROW = 0x08,
        THROW_FINISH = 0x09,
        EAT_FINISH = 0x0A,
        TRIGGER_EAT = 0x0B,
        DIED_FINISH = 0x0C,
    }

}
