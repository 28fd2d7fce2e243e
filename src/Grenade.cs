/*
 * Throwable that counts down countDown seconds after each enable, then calls the ranged hit helper
 * at its position with a 1.5 radius, the thrower and attackValue. It then spawns one randomly
 * picked explosion effect raised by explodeOffseY, resets its velocity and returns itself to the
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Grenade : MonoBehaviour , IThrowableObject
{
    public float throwStrength { get { return 11f; } }

    public float torqueStrength { get { return 10f; } }

    public int attackValue;

    GameObject mThrower;

    public GameObject thrower { set { mThrower = value; } }

    public GameObject[] ExplodeEffectPrefabArray;

    public float explodeOffseY;

    const float HIT_RANGE = 1.5f;

    [Tooltip("倒计时,单位是秒")]
    public float countDown;

    /// <summary>
    /// Runs on every enable, so a pooled grenade restarts its fuse each time it is reused.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(StartCountDown());
    }

    IEnumerator StartCountDown()
    {
        yield return new WaitForSeconds(countDown);
        Vector3 pos = transform.position;
        GameLogicUtils.HitTargetWithRange(pos, HIT_RANGE, mThrower, attackValue, GameLogicUtils.HIT_TYPE.BAD_MAN);
        GameObject ExplodeEffectPrefab = ExplodeEffectPrefabArray[Random.Range(0, ExplodeEffectPrefabArray.Length)];
        GameObject explode = GeneralUtils.CECloneFromPool(ExplodeEffectPrefab);
        pos.y += explodeOffseY;
        explode.transform.position = pos;
        GeneralUtils.CEResetVelocity2D(gameObject);
        GeneralUtils.CERecylseToPool(gameObject);
    }
}
