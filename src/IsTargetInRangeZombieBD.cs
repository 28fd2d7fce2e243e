/*
 * A conditional that tests the target of the chosen type against one of three horizontal range
 * checks built from the zombie's meta properties. CHASE passes within chaseRange, or at any
 * distance when chaseRange is 0 or below. ATTACK passes only when the target is in front within
 * attackRange. NEAR_BODY passes within 1 unit. A missing target or any other range type fails.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

public class IsTargetInRangeZombieBD : Conditional
{
    public BDConfig.ZOMBIE_RANGE_TYPE rangeType;
    public BDConfig.ZOMBIE_TARGET_TYPE targetType;


    private ZombieObjectHolder mZombieObjectHolder;

    public override void OnAwake()
    {
        mZombieObjectHolder = GetComponent<ZombieObjectHolder>();
    }
    
    public override TaskStatus OnUpdate()
    {
        GameObject target = mZombieObjectHolder.CurrentCommand.GetTargetByType(targetType);
        if (target == null)
        {
            return TaskStatus.Failure;
        }
        
        // This distance is signed: a positive value means the target is to the right.
        float distanceToTargetX = target.transform.position.x - transform.position.x;
        if (rangeType == BDConfig.ZOMBIE_RANGE_TYPE.CHASE)
        {
            if (mZombieObjectHolder.metaActorProperty.chaseRange <= 0)
            {
                return TaskStatus.Success;
            }
            
            distanceToTargetX = Math.Abs(distanceToTargetX);
            return distanceToTargetX > mZombieObjectHolder.metaActorProperty.chaseRange ? TaskStatus.Failure : TaskStatus.Success;
        }
        else if (rangeType == BDConfig.ZOMBIE_RANGE_TYPE.ATTACK)
        {
            // Facing is the original direction sign times localScale.x. A sprite drawn facing left
            // with scale.x -1 gives +1, meaning it faces right.
            float currentScaleX =
                mZombieObjectHolder.metaActorProperty.originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT ? -1 : 1;
            currentScaleX *= gameObject.transform.localScale.x;
            if (currentScaleX > 0)
            {
                // With attackRange 2, a target 1.5 to the right passes and one 1.5 to the left
                // fails. A distance of 0 passes whichever way the zombie faces.
                return distanceToTargetX >= 0 &&
                       distanceToTargetX <= mZombieObjectHolder.metaActorProperty.attackRange
                    ? TaskStatus.Success
                    : TaskStatus.Failure;
            }
            else
            {
                return distanceToTargetX <= 0 &&
                       -distanceToTargetX <= mZombieObjectHolder.metaActorProperty.attackRange
                    ? TaskStatus.Success
                    : TaskStatus.Failure;
            }
        }
        else if (rangeType == BDConfig.ZOMBIE_RANGE_TYPE.NEAR_BODY)
        {
            distanceToTargetX = Math.Abs(distanceToTargetX);
            return distanceToTargetX <= 1 ? TaskStatus.Success : TaskStatus.Failure;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
