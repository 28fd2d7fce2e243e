/*
 * Throwable spike saved in the building data; its remaining uses live in the data's blood field,
 * which starts at maxUseTime. A "BadGuy" entering or staying in its trigger, at most once per
 * cooldown, schedules a hit one second later on every tagged actor overlapping the TriggerBox
 * child. Each hit costs one use. At zero it spawns an explosion, destroys itself and removes its
 * data from the current building.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrowableItemStab : SceneActiveCreateStuffBasic , IThrowableObject
{
    public float cooldown;

    public int attackValue;

    public int maxUseTime;

    GameObject mThrower;

    Collider2D mTriggerCollider;

    float mLastStabTime;

    private Collider2D[] mHitTestResultArray;

    public GameObject ExplodePrefab;

    protected override void Initialize(bool _isFirstTimeCreate)
    {
        if (_isFirstTimeCreate)
        {
            // On first creation the saved position is refreshed 1.5 seconds later, so the data
            // keeps where the item is then rather than where it was spawned.
            StartCoroutine(LaterSyncInitPos());
        }
        mTriggerCollider = transform.Find("TriggerBox").GetComponent<Collider2D>();
        mHitTestResultArray = new Collider2D[10];
        mLastStabTime = 0;
    }

    IEnumerator LaterSyncInitPos()
    {
        yield return new WaitForSeconds(1.5f);
        if (mVo != null)
        {
            mVo.posV3 = transform.position;
        }
    }
    
    protected override BuildingStuffVoBasic CreateNewVo()
    {
        return new ThrowableBlockVo() { blood = maxUseTime };
    }

    #region trhow

    public float throwStrength { get { return 5f; } }

    public float torqueStrength { get { return 0f; } }

    public GameObject thrower {  set { mThrower = value; } }

    #endregion

    #region stab

    void OnTriggerEnter2D(Collider2D other)
    {
        TryToStabZobie(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        TryToStabZobie(other);
    }

    void TryToStabZobie(Collider2D other)
    {
        if (other.tag  !=  "BadGuy")
            return;
        // The cooldown counts from when a stab is scheduled, not when it lands. For example, with
        // cooldown 2, triggers at 10.0 and 11.5 schedule only one stab.
        if (Time.time - mLastStabTime < cooldown)
            return;
        ThrowableBlockVo vo = (ThrowableBlockVo)mVo;
        if (vo.blood <= 0)
            return;
        StartCoroutine(WaitAndStabZombie());
        mLastStabTime = Time.time;
    }

    IEnumerator WaitAndStabZombie()
    {
        yield return new WaitForSeconds(1f);
        DoStabZombie();
    }

    void DoStabZombie()
    {
        ContactFilter2D contactFilter = new ContactFilter2D();
        LayerMask lm = 1 << LayerMask.NameToLayer("Actor");
        contactFilter.SetLayerMask(lm);
        // The overlap is taken when the delayed stab lands, so it hits whoever is in the box then,
        // up to 10 colliders.
        int hitNum = mTriggerCollider.OverlapCollider(contactFilter, mHitTestResultArray);
        HitInfoData hitInfoData = new HitInfoData()
        {
            attacker = mThrower,
            attackValue = attackValue,
            isCriticalHit = false
        };
        for (int i = 0; i < hitNum; i ++)
        {
            GameObject hitActor = mHitTestResultArray[i].gameObject;
            if (hitActor.tag != "BadGuy")
                continue;
            IAttackableObject impl = hitActor.GetComponent<IAttackableObject>();
            if (impl != null)
            {
                impl.OnReceiveHitInfo(hitInfoData);
            }
        }

        ThrowableBlockVo vo = (ThrowableBlockVo)mVo;
        --vo.blood;
        if (vo.blood <= 0)
        {
            GameObject explode = GeneralUtils.CECloneFromPool(ExplodePrefab, transform.position);
            explode.GetComponent<CEExplosion2D>().Explode();
            Destroy(gameObject);
            VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(mVo);
        }
    }
    #endregion
}
