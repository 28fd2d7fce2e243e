/*
 * A decorator that runs its child until the child finishes, then sends a named event to the owning
 * BehaviorTree and passes on the child's status unchanged.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("在返回前发送Event,即使被打断")]
    public class SendEventWhenReturn : Decorator
    {
        public BDConfig.EVENT eventKey;
        public bool isShowLog;
        private BehaviorTree behaviorTree;
        private TaskStatus executionStatus = TaskStatus.Inactive;

        public override void OnStart()
        {
            this.behaviorTree = transform.GetComponent<BehaviorTree>();
        }

        /// <summary>
        /// The child may keep running only while no final status has been recorded. A Success or
        /// Failure from the child stops further execution.
        /// </summary>
        public override bool CanExecute()
        {
            return executionStatus == TaskStatus.Inactive || executionStatus == TaskStatus.Running;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            executionStatus = childStatus;
        }

        public override TaskStatus Decorate(TaskStatus status)
        {
            if (isShowLog)
            {
                Debug.Log("SendEventWhenReturn send: " + eventKey.ToString());
            }

            // The event is sent each time Decorate is called, whatever the status. Receivers
            // cannot tell success from failure through the event itself.
            behaviorTree.SendEvent(eventKey.ToString());
            return status;
        }

        public override void OnEnd()
        {
            // Resetting to Inactive lets the child run again the next time this decorator starts.
            executionStatus = TaskStatus.Inactive;
        }
    }
}
