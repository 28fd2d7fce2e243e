/*
 * Carries a zombie command: its type and three target slots for aim, attack and move.
 * GetTargetByType picks a slot by BDConfig.ZOMBIE_TARGET_TYPE, TargetPosV3 reads the aim target's
 * position and IsHaveCommandTarget tells whether the command still has something to act on.
 */
using System;
using Code.InGame.GamePlay.Actor.Common.Command;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.Command
{
    public class ZombieCommandArgBD: ActorCommandArgBasic 
    {
        //指令类型
        public enum COMMAND_TYPE
        {
            NONE,
            IDEL,
            ALERT,
            CHASE_ATTACK,
            BEATEN,
            DIDE_CHEST
        }

        //指令类型
        public COMMAND_TYPE commandType;

        //瞄准的目标
        public GameObject aimTarget;

        //攻击的目标
        public GameObject currentAttackTarget;

        //移动到的目标
        public GameObject currentMoveToTarget;
        
        public GameObject GetTargetByType(BDConfig.ZOMBIE_TARGET_TYPE _targetType)
        {
            switch (_targetType)
            {
                case BDConfig.ZOMBIE_TARGET_TYPE.AIM_TARGET:
                    return aimTarget;
                
                case BDConfig.ZOMBIE_TARGET_TYPE.ATTACK_TARGET:
                    return currentAttackTarget;
                
                case BDConfig.ZOMBIE_TARGET_TYPE.MOVE_TO_TARGET:
                    return currentMoveToTarget;
                
                default:
                    // Any target type other than the three handled ones throws.
                    throw new ArgumentOutOfRangeException("_targetType", _targetType, null);
            }
        }
        
        //指令的目标位置
        public override Vector3 TargetPosV3
        {
            get
            {
                // Reads aimTarget for every command type, so aimTarget must be set before this is
                // read.
                return aimTarget.transform.position;
            }
        }

        //是否存在指令目标
        public override bool IsHaveCommandTarget
        {
            get
            {
                // IDEL always counts as having a target; every other type, CHASE_ATTACK included,
                // counts only while aimTarget is non-null, and Unity treats destroyed objects as
                // null.
                switch (commandType)
                {
                    case COMMAND_TYPE.CHASE_ATTACK:
                        return aimTarget!=null ;

                    //idel状态始终有目标
                    case COMMAND_TYPE.IDEL:
                        return true;
                    
                    default :
                        return aimTarget!=null;
                }
            }
        }
    }
}
