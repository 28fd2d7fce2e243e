/*
 * Fragment of a Molotov burst. On its first contact with a "Wall"-tagged collider it spawns a
 * pooled fire carrying the group's attacker, starts the burn and particles, tells its parent group
 * it is done and resets its velocity.
 */
using UnityEngine;

public class MolotovBullet : CEExplosion2DChild {

    public GameObject FirePrefab;

    [HideInInspector]
    public GameObject attacker;

    /// <summary>
    /// An empty override that does not call base, so none of the base class's FixedUpdate runs for
    /// fragments.
    /// </summary>
    protected override void FixedUpdate()
    {
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider != null && coll.collider.tag == "Wall")
        {
            if (!mIsDuringDestory)
            {
                mIsDuringDestory = true;
                GameObject fireObj = GeneralUtils.CECloneFromPool(FirePrefab, transform.position);
                MolotovFire fire = fireObj.GetComponent<MolotovFire>();
                fire.attacker = ((MolotovBulletGroup)mParent).attacker;
                fire.StartFire();
                ParticleSystem particle = fireObj.GetComponent<ParticleSystem>();
                particle.Play();
                mParent.OnChildExplodeFinish();
                GeneralUtils.CEResetVelocity2D(gameObject);
            }
        }
    }
}
