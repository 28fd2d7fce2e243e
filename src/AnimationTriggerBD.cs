/*
 * Behavior tree action that fires one Animator trigger in a single tick. It first clears every
 * trigger parameter on the controller, then sets the one named by the trigger enum, and fails only
 * when no Animator is present.
 */
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.New.Task.Action.Animation;
using UnityEngine;

public class AnimationTriggerBD : Action
{
    public AnimationConfig.TRIGGER trigger;
    private Animator animator; //cached animator component

    public override void OnAwake()
    {
        //cache the animator component so it does not have to be grabbed at runtime
        animator = gameObject.GetComponent<Animator>();
    }

    public override TaskStatus OnUpdate()
    {
        if (animator == null)
        {
            Debug.LogWarning("Animator is null");
            return TaskStatus.Failure;
        }

        foreach (AnimatorControllerParameter item in animator.parameters)
        {
            if (item.type == AnimatorControllerParameterType.Trigger)
            {
                animator.ResetTrigger(item.name);
            }
        }

        // The enum value's name is used as the parameter name, so it must match a trigger in the
        // controller exactly.
        animator.SetTrigger(trigger.ToString());
        return TaskStatus.Success;
    }
}
