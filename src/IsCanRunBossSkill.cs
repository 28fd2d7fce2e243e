/*
 * A conditional that succeeds only when the attack target exists and is tagged "GoodGuy", at least
 * skillGapTime seconds have passed since the last success, and the horizontal gap is within
 * skillRange. A success stamps the time, so the task works as a cooldown gate for the boss skill.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using Random = UnityEngine.Random;

public class IsCanRunBossSkill : BehaviorDesigner.Runtime.Tasks.Conditional
{
    public float skillGapTime = 10f;

    public float skillRange = 3.77f;
    
    
    private ZombieObjectHolder mZombieObjectHolder;

    private float mLastUseSkillTime;
    
    public override void OnAwake()
    {
        // The cooldown starts at awake, so with the default 10 seconds the skill cannot fire in
        // the first 10 seconds.
        mLastUseSkillTime = Time.time;
        mZombieObjectHolder = GetComponent<ZombieObjectHolder>();
    }
    
    public override TaskStatus OnUpdate()
    {
        
        var attackTarget = mZombieObjectHolder.CurrentCommand.GetTargetByType(BDConfig.ZOMBIE_TARGET_TYPE.ATTACK_TARGET);
        if (attackTarget == null || attackTarget.tag != "GoodGuy")
        {
            return TaskStatus.Failure;
        }
        
        if (Time.time - mLastUseSkillTime < skillGapTime)
        {
            return TaskStatus.Failure;
        }

        // Only x is compared. A target 3 units away passes the default 3.77 range.
        float gapDistance = Mathf.Abs(attackTarget.transform.position.x - transform.position.x);
        if (gapDistance > skillRange)
        {
            return TaskStatus.Failure;
        }
        

        // Failed checks leave the timer alone; only a success restarts the cooldown.
        mLastUseSkillTime = Time.time;
        
        return TaskStatus.Success;
    }
}
