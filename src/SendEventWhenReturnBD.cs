/*
 * A decorator that lets its child run until the child returns. It then sends the name of eventKey
 * as a Behavior Designer event to the owner and, when isSendNotify is set, also broadcasts that
 * name through the notify facade. The child's status is passed through unchanged.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

//发送事件，用于跳转下一个状态
public class SendEventWhenReturnBD : Decorator
{
    public BDConfig.EVENT eventKey;
    public bool isSendNotify;
    private TaskStatus executionStatus;

    public override void OnAwake()
    {
    }

    public override bool CanExecute()
    {
        // Once the child returns success or failure, execution stops until OnEnd resets the status
        // to Inactive.
        return executionStatus == TaskStatus.Inactive || executionStatus == TaskStatus.Running;
    }

    public override void OnChildExecuted(TaskStatus childStatus)
    {
        executionStatus = childStatus;
    }

    public override TaskStatus Decorate(TaskStatus status)
    {
        Owner.SendEvent(eventKey.ToString());
        if (isSendNotify)
        {
            CopyEngineFacade.NOTIFY.Broadcast(eventKey.ToString());
        }

        return status;
    }

    public override void OnEnd()
    {
        executionStatus = TaskStatus.Inactive;
    }
}
