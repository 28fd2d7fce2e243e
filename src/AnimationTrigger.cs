/*
 * A behaviour tree action that clears every trigger parameter on the Animator and then sets the
 * single trigger named by the enum value.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Game/Action")]
[TaskDescription("设置Animation中的Trigger")]
public class AnimationTrigger : Action
{
    public AnimationConfig.TRIGGER trigger;
    private Animator animator;

    public override void OnAwake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    public override TaskStatus OnUpdate()
    {
        if (animator == null)
        {
            Debug.LogWarning("Animator is null");
            return TaskStatus.Failure;
        }

        // Resetting all triggers first keeps a trigger set earlier, and not yet consumed, from
        // firing alongside the new one.
        foreach (var param in animator.parameters)
        {
            if (param.type == AnimatorControllerParameterType.Trigger)
            {
                animator.ResetTrigger(param.name);
            }
        }
        animator.SetTrigger(trigger.ToString());

        return TaskStatus.Success;
    }
}
