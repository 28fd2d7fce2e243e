/*
 * Behavior tree action that stays Running until the owning tree receives the event named by
 * eventKey, then succeeds. OnStart subscribes a callback that sets a flag, and OnUpdate reports
 * that flag. OnEnd or OnBehaviorComplete unsubscribes, so the next start registers again and
 * clears the flag.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.New.Task.Action.Animation
{
    /// <summary>
    /// 直到receive这个event后，行为树结束
    /// </summary>
    [TaskCategory("Game")]
    [TaskDescription("直到收到相应的消息,否则一直返回Running")]
    public class AnimationWaitForEventBD : global::BehaviorDesigner.Runtime.Tasks.Action
    {
        public AnimationConfig.EVENT eventKey;

        private bool mIsRegistered;
        private bool mIsReceivedEvent;

        public override void OnStart()
        {
            // The guard stops a second OnStart without an OnEnd in between from adding a duplicate
            // handler; it also leaves an already received flag in place.
            if (mIsRegistered)
            {
                return;
            }

            Owner.RegisterEvent(eventKey.ToString(), OnReceivedEvent);
            mIsReceivedEvent = false;
            mIsRegistered = true;
        }

        public override void OnBehaviorComplete()
        {
            Owner.UnregisterEvent(eventKey.ToString(), OnReceivedEvent);
            mIsRegistered = false;
        }

        public override TaskStatus OnUpdate()
        {
            return mIsReceivedEvent ? TaskStatus.Success : TaskStatus.Running;
        }

        public override void OnEnd()
        {
            Owner.UnregisterEvent(eventKey.ToString(), OnReceivedEvent);
            mIsRegistered = false;
        }

        public override void OnReset()
        {
            // Reset the public properties back to their original values
            this.eventKey = AnimationConfig.EVENT.NONE;
        }

        private void OnReceivedEvent()
        {
            mIsReceivedEvent = true;
        }
    }
}
