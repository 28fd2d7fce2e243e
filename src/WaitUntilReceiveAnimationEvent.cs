/*
 * An action that waits for a named animation event on the owning behaviour tree. It returns
 * Running until the event arrives and then returns Success. It registers a listener each time it
 * starts and removes it whenever it ends, so the listener is attached only during a run. isShowLog
 * adds log lines at start, receipt and removal.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

///<summary>
/// 一直等待直到收到了相应的AnimationEvent
/// 注意:这个是Action
/// 在没有收到相应Event时候一直返回TaskStatus.Running
///</summary>
[TaskCategory("CopyEngine")]
[TaskDescription("一直等待直到收到了相应的AnimationEvent\n注意:这个是Action\n在没有收到相应Event时候一直返回TaskStatus.Running")]
public class WaitUntilReceiveAnimationEvent : Action
{
    public AnimationConfig.EVENT eventKey;
    private bool registered;
    private bool eventReceived;
    public bool isShowLog = false;
    private float startTaskTime;

    public WaitUntilReceiveAnimationEvent()
    {
    }

    public override void OnStart()
    {
        if (!registered)
        {
            // The start time is taken only when a new registration happens, so it marks when
            // listening began.
            startTaskTime = Time.time;
            Owner.RegisterEvent(eventKey.ToString(), ReceivedEvent);
            // Clearing the flag at registration keeps an event received in an earlier run from
            // finishing this run at once.
            eventReceived = false;
            registered = true;
            if (isShowLog)
            {
                Debug.Log("BD start listen event: " + eventKey);
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        return eventReceived ? TaskStatus.Success : TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if (isShowLog)
        {
            Debug.Log("BD OnEnd remove listen event: " + eventKey);
        }
        // Unlike the conditional variant, the listener is always removed here, so every run has to
        // register again in OnStart.
        Owner.UnregisterEvent(eventKey.ToString(), ReceivedEvent);
        registered = false;
    }

    private void ReceivedEvent()
    {
        if (isShowLog)
        {
            Debug.Log("BD receive event: " + eventKey);
        }

        // The flag is read on the next OnUpdate, so the task finishes on the first tick after the
        // event fires.
        eventReceived = true;
    }

    public override void OnBehaviorComplete()
    {
        if (isShowLog)
        {
            Debug.Log("BD OnBehaviorComplete remove listen event: " + eventKey);
        }

        // Completion of the behaviour also removes the listener, covering a tree that stops while
        // this task is still waiting.
        Owner.UnregisterEvent(eventKey.ToString(), ReceivedEvent);
        registered = false;
    }

    public override void OnReset()
    {
        eventKey = AnimationConfig.EVENT.NONE;
    }
}
