/*
 * Behavior tree action that sends eventKey's name to its own tree with zero to three arguments.
 * When isSendNotify is set, it also broadcasts the same message on the global notifier. The
 * argument count is set by the first argument that is null or marked None, and the task succeeds
 * in one tick.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.New.Task.Action.Event
{
    public class SendEventBD : global::BehaviorDesigner.Runtime.Tasks.Action
    {
        /// <summary>
        /// The enum's name becomes the event string, so any receiver must register with exactly
        /// that string.
        /// </summary>
        public BDConfig.EVENT eventKey;

        public bool isSendNotify;


        public GameObject self;
        public SharedVariable argument1;
        public SharedVariable argument2;
        public SharedVariable argument3;

        public override void OnAwake()
        {
            // Overwrites whatever was assigned in the inspector with the task's own GameObject.
            self = this.gameObject;
        }

        public override TaskStatus OnUpdate()
        {
            // Arguments are checked in order, so argument2 is ignored when argument1 is empty. For
            // example, argument1 and argument2 set with argument3 None sends two values.
            if (argument1 == null || argument1.IsNone)
            {
                // Send the event to the object who's behavior tree is executing.
                Owner.SendEvent(eventKey.ToString());

                if (isSendNotify)
                {
                    CopyEngineFacade.NOTIFY.Broadcast(eventKey.ToString());
                }
            }
            else if (argument2 == null || argument2.IsNone)
            {
                // Send an object to the behavior tree.
                Owner.SendEvent(eventKey.ToString(), argument1.GetValue());

                if (isSendNotify)
                {
                    CopyEngineFacade.NOTIFY.Broadcast(eventKey.ToString(), argument1.GetValue());
                }
            }
            else if (argument3 == null || argument3.IsNone)
            {
                // Send two objects to the behavior tree.
                Owner.SendEvent(eventKey.ToString(), argument1.GetValue(), argument2.GetValue());

                if (isSendNotify)
                {
                    CopyEngineFacade.NOTIFY.Broadcast(eventKey.ToString(), argument1.GetValue(), argument2.GetValue());
                }
            }
            else
            {
                // Send three objects to the behavior tree.
                Owner.SendEvent(eventKey.ToString(), argument1.GetValue(), argument2.GetValue(), argument3.GetValue());

                if (isSendNotify)
                {
                    CopyEngineFacade.NOTIFY.Broadcast(eventKey.ToString(), argument1.GetValue(), argument2.GetValue(),
                        argument3.GetValue());
                }
            }

            return TaskStatus.Success;
        }
    }
}
