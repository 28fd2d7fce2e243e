/*
 * Behavior tree action for the aim step of a player attack. On start it clears all Animator
 * triggers and fires the aim trigger. It then stays Running until the current weapon's coolDown
 * has passed since the last success.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class PlayerAttackAimBD : Action
{
    private Animator mAnimator;
    private PlayerObjectHolder mObjectHolder;
    private float mLastAttackTime;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<PlayerObjectHolder>();
        mAnimator = gameObject.GetComponent<Animator>();
        mLastAttackTime = Time.time;
    }

    public override void OnStart()
    {
        foreach (AnimatorControllerParameter item in mAnimator.parameters)
        {
            if (item.type == AnimatorControllerParameterType.Trigger)
            {
                mAnimator.ResetTrigger(item.name);
            }
        }

        mAnimator.SetTrigger(AnimationConfig.TRIGGER.playAttackAimTrigger.ToString());
    }

    public override TaskStatus OnUpdate()
    {
        // The comparison is strictly greater: with coolDown 1 and the last success at 10.0, time
        // 11.0 still returns Running, while 11.02 succeeds and restarts the timer. The timer first
        // starts at OnAwake.
        if ((Time.time - mLastAttackTime) > mObjectHolder.CurrentCommand.weaponMeta.coolDown)
        {
            mLastAttackTime = Time.time;
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Running;
        }
    }
}
