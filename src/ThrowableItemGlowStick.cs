/*
 * Throwable light that, on each enable, plays its glow animation for countDown seconds and then
 * triggers the ending animation. After 2 more seconds it resets its velocity and returns to the
 * pool.
 */
using UnityEngine;
using System.Collections;

public class ThrowableItemGlowStick : MonoBehaviour , IThrowableObject
{
    public float throwStrength { get { return 15f; } }
    public float torqueStrength { get { return 55f; } }

    [Tooltip("倒计时,单位是秒")]
    public float countDown;

    GameObject mThrower;

    public GameObject thrower { set { mThrower = value; } }

    Animator mAnimator;

    void Awake()
    {
        mAnimator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        StartCoroutine(StartCountDown());
    }

    IEnumerator StartCountDown()
    {
        mAnimator.SetTrigger("duringGlow");
        yield return new WaitForSeconds(countDown);
        mAnimator.SetTrigger("glowEnding");
        yield return new WaitForSeconds(2f);
        GeneralUtils.CEResetVelocity2D(gameObject);
        GeneralUtils.CERecylseToPool(gameObject);
    }
}
