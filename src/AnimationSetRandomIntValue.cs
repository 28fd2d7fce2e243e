/*
 * A behaviour tree action that picks a random integer between min and max and writes it to the
 * named int parameter of an Animator. It resolves the Animator in OnStart and caches it per target
 * object, so the lookup runs again only when the target changes. It fails with a warning when the
 * object has no Animator.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("CopyEngine")]
[TaskDescription("设置Animation对应属性的Int值")]
public class AnimationSetRandomIntValue : Action
{
    [Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
    public SharedGameObject targetGameObject;

    [Tooltip("The name of the parameter")]
    public SharedString paramaterName;

    [Tooltip("The minimum amount")]
    public SharedInt min;

    [Tooltip("The maximum amount")]
    public SharedInt max;

    [Tooltip("Is the maximum value inclusive?")]
    public bool inclusive;

    private Animator animator;
    private int hashID;
    private GameObject prevGameObject;

    public override void OnStart()
    {
        // A null target falls back to the task's own GameObject, so the cache compares against
        // whichever object was actually resolved.
        var go = GetDefaultGameObject(targetGameObject.Value);
        if (go != prevGameObject)
        {
            animator = go.GetComponent<Animator>();
            prevGameObject = go;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (animator == null)
        {
            Debug.LogWarning("Animator is null");
            return TaskStatus.Failure;
        }

        hashID = Animator.StringToHash(paramaterName.Value);
        // Unity's integer Random.Range excludes its upper bound, so the inclusive case adds one:
        // min 1 and max 3 give Range(1, 4), which yields 1, 2 or 3.
        if (inclusive)
        {
            animator.SetInteger(hashID, UnityEngine.Random.Range(min.Value, max.Value + 1));
        }
        else
        {
            animator.SetInteger(hashID, UnityEngine.Random.Range(min.Value, max.Value));
        }

        return TaskStatus.Success;
    }

    public override void OnReset()
    {
        targetGameObject = null;
        paramaterName = string.Empty;
        min.Value = 0;
        max.Value = 0;
        inclusive = false;
    }
}
