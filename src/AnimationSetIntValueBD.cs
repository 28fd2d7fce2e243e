/*
 * Behavior tree action that sets the Animator integer parameter named by paramaterName to the
 * shared intValue. It succeeds at once, or fails with a warning if no Animator was found on the
 * object.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Game/Action")]
[TaskDescription("设置Animation对应属性的Int值")]
public class AnimationSetIntValueBD : Action
{
    private int hashID;
    private Animator animator; //cached animator component
    public SharedInt intValue;
    public string paramaterName;

    public override void OnAwake()
    {
        animator = GetComponent<Animator>();
    }

    public override TaskStatus OnUpdate()
    {
        if (animator == null)
        {
            Debug.LogWarning("Animator is null");
            return TaskStatus.Failure;
        }

        // Hashing on every tick keeps the hash in step with paramaterName if that name changes at
        // runtime.
        hashID = Animator.StringToHash(paramaterName);
        animator.SetInteger(hashID, intValue.Value);
        return TaskStatus.Success;
    }
}
