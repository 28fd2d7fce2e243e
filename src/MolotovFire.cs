/*
 * Pooled fire patch. Once started, it hits the overlapping "Actor"-layer colliders tagged
 * hitActorTag with attackValue, attackTime times, cooldown seconds apart, then returns itself to
 * the pool.
 */
using UnityEngine;
using System.Collections;

public class MolotovFire : MonoBehaviour {

    public float cooldown = 1f;

    public int attackValue = 8;

    public int attackTime = 5;

    [HideInInspector]
    public GameObject attacker;

    public string hitActorTag = "BadGuy";

    Collider2D mCollider;
    /// <summary>
    /// The buffer holds 10, so OverlapCollider reports at most 10 colliders per burn and any
    /// further overlaps go unhit.
    /// </summary>
    Collider2D[] mHitTestResultArray;

    Vector2 mSelfPoint;
    
    void Awake()
    {
        mHitTestResultArray = new Collider2D[10];
        mCollider = GetComponent<Collider2D>();
        Vector3 p =  transform.position;
        mSelfPoint = new Vector2(p.x, p.y); 
    }

    int remainTime;

    public void StartFire()
    {
        // Started by the fragment after it sets attacker, so every burn carries the thrower. Reset
        // on every start so a pooled fire burns the full count again; with the defaults that is 5
        // hits 1 second apart.
        remainTime = attackTime;
        StartCoroutine(DoFireLogic());
    }

    IEnumerator DoFireLogic()
    {
        // The first hit lands at once and the wait follows each hit, so the last wait runs just
        // before the fire is recycled.
        while (remainTime > 0)
        {
            DoAttackLogic();
            --remainTime;
            yield return new WaitForSeconds(cooldown);
        }
        GeneralUtils.CERecylseToPool(gameObject);
    }

    void DoAttackLogic()
    {
		ContactFilter2D contactFilter = new ContactFilter2D();
		LayerMask lm = 1 << LayerMask.NameToLayer("Actor");
		contactFilter.SetLayerMask(lm);
        int hitNum = mCollider.OverlapCollider(contactFilter, mHitTestResultArray);
        HitInfoData hitInfoData = new HitInfoData();
        hitInfoData.attacker = attacker;
        hitInfoData.attackValue = attackValue;
        hitInfoData.isCriticalHit = false;
        for (int i = 0; i < hitNum; i ++)
        {
            GameObject hitActor = mHitTestResultArray[i].gameObject;
            // Only colliders with the configured tag take damage, and all of them get the same hit
            // data object.
            if (hitActor.tag == hitActorTag)
            {
                IAttackableObject impl = hitActor.GetComponent<IAttackableObject>();
                impl.OnReceiveHitInfo(hitInfoData);
            }
        }
    }
}
