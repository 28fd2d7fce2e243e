using UnityEngine;

/// <summary>
/// Pooled object hooks on Unity's messages: Initialize once on Awake, OnRestore on every
/// activation (the first included), OnRecyle when it goes back to the pool.
/// </summary>
public class CERecyclableObject : MonoBehaviour
{
    protected void Awake()
    {
        Initialize();
    }

    protected void OnEnable()
    {
        OnRestore();
    }

    protected void OnDisable()
    {
        OnRecyle();
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void OnRestore()
    {
    }

    protected virtual void OnRecyle()
    {
    }
}
