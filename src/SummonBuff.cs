using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

//召唤给的Buff，指定时间自动销毁,和对象池配合使用
[RequireComponent(typeof(ZombieObjectHolder))]
public class SummonBuff : MonoBehaviour
{
    public bool isRandomTime;
    public float baseTime;
    public float ranAddMaxTime;

    private IAttackableObject mTarget;

    // Runs on every enable, so an actor taken again from the pool gets a new lifetime.
    private void OnEnable()
    {
        mTarget = GetComponent<IAttackableObject>();
        float lifeTime = baseTime;
        if (isRandomTime)
        {
            // Adds a random extra in [0, ranAddMaxTime]. For example, base 5 and max 3 give a
            // lifetime of 5 to 8 seconds.
            lifeTime = baseTime + Random.Range(0f, ranAddMaxTime);
        }
        Invoke("OnTimeUp", lifeTime);
    }

    // Sent back to the pool, the pending expiry is dropped so it cannot end a later summon.
    private void OnDisable()
    {
        CancelInvoke();
    }

    private void OnTimeUp()
    {
        // Expiry goes through the normal hit path with 1000 damage and the actor itself as
        // attacker, so the usual beaten and death handling runs.
        mTarget.OnReceiveHitInfo(new HitInfoData
        {
            attacker = gameObject,
            attackValue = 1000
        });
    }
}
