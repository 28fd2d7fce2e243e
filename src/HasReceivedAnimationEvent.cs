/*
 * A conditional that reports whether a named animation event has reached the owning behaviour
 * tree. It registers a listener the first time it starts and sets a flag when the event arrives.
 * It succeeds while that flag is set and clears the flag when the task ends. The listener stays
 * registered across runs until an event has been received or the behaviour completes.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

///<summary>
/// 检测是否接收到Animation的Event
/// 注意这个是Conditional,返回值是Success或者Failure
///</summary>
[TaskCategory("CopyEngine")]
[TaskDescription("检测是否接收到Animation的Event\n 注意这个是Conditional,返回值是Success或者Failure")]
[TaskIcon("{SkinColor}HasReceivedEventIcon.png")]
public class HasReceivedAnimationEvent : Conditional
{
    public AnimationConfig.EVENT eventKey;
    private bool registered;
    private bool eventReceived;

    public HasReceivedAnimationEvent()
    {
    }

    public override void OnStart()
    {
        // The registered flag stops a second OnStart from adding the same handler again while an
        // earlier registration is still active.
        if (!registered)
        {
            Owner.RegisterEvent(eventKey.ToString(), ReceivedEvent);
            registered = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return eventReceived ? TaskStatus.Success : TaskStatus.Failure;
    }

    public override void OnEnd()
    {
        // The listener is removed only after an event arrived. If none arrived it stays
        // registered, so an event fired between runs is still caught and makes the next run
        // succeed.
        if (eventReceived)
        {
            Owner.UnregisterEvent(eventKey.ToString(), ReceivedEvent);
            registered = false;
        }
        eventReceived = false;
    }

    private void ReceivedEvent()
    {
        eventReceived = true;
    }

    /// <summary>
    /// Completion of the whole behaviour always removes the listener and clears both flags,
    /// whatever state the task was in.
    /// </summary>
    public override void OnBehaviorComplete()
    {
        Owner.UnregisterEvent(eventKey.ToString(), ReceivedEvent);
        eventReceived = false;
        registered = false;
    }

    public override void OnReset()
    {
        eventKey = AnimationConfig.EVENT.NONE;
    }
}
