using UnityEngine;
///<summary>
///行为树配置
///</summary>

public class BDConfig
{
    /// <summary>
    /// Values follow declaration order: CHASE 0, ATTACK 1, NEAR_BODY 2.
    /// </summary>
    public enum ZOMBIE_RANGE_TYPE
    {
        CHASE,//追击距离，进入追击状态
        ATTACK,//攻击距离，进入攻击状态
        NEAR_BODY//近身距离，进入被攻击距离
    }

    public enum ZOMBIE_TARGET_TYPE
    {
        AIM_TARGET,//即使置顶目标
        ATTACK_TARGET,//攻击目标
        MOVE_TO_TARGET//移动目标
    }

    /// <summary>
    /// TARGET is 0, so an unset AIM_TYPE means aiming at an object.
    /// </summary>
    public enum AIM_TYPE
    {
        TARGET,//瞄准对象
        POS//瞄准指定坐标
    }

    //发射射线的起点距离僵尸位置的偏移值，主要用于规避射线一开始就碰撞地形
    public const float RAYCAST_OFFSET_Y = 0.2f;

    /// <summary>
    /// Members are numbered from 0 by position. Adding new ones at the end keeps existing values.
    /// </summary>
    public enum EVENT
    {
        PLAY_ALERT_EFFECT,//播放警戒特效UI
        PLAY_BLOOD_CHANGE_EFFECT,//播放血量变化特效UI
        SEARCH_COMMAND_QUIT,//搜索命令退出
        ATTACK_TARGET,//攻击目标
        THROW_ITEM,//投掷物品
        PLAY_ATTACK_COMMAND_QUIT,//瞄准命令退出，即开始攻击
        ENTER_MOVE_AND_ATTACK_COMMAND,//进入瞄准命令，瞄准命令中不停的校正行为树的位置参数
        ENTER_SEARCH_COMMAND,//进入搜索命令
        ENTER_THROW_COMMAND,//进入投掷命令
        QUIT_THROW_COMMAND,//退出投掷命令
        WANT_SHOOT_BUT_NO_BULLET,//想要射击但没有子弹
        EAT_ITEM,//吃食物
        ZOMBIE_FOUND_ENEMEY,//发现僵尸搜索目标
        RECEIVE_HIT_INFO,//接受僵尸受击信息
        START_PLAY_SEARCH_LOADING,//开始播放搜索动画
    }
}
