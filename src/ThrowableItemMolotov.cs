using UnityEngine;

public class ThrowableItemMolotov : MonoBehaviour , IThrowableObject {
    public GameObject BulletPrefab;

    public GameObject ExplodeEffectPrefab;
    
    GameObject mThrower;

    bool mIsExploded;

    /// <summary>
    /// The first collision bursts the bottle: it spawns the fire fragments and an effect, then
    /// destroys itself and is not pooled. Further contacts before the destroy are ignored.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
         if (mIsExploded)
             return;
         mIsExploded = true;
         MolotovBulletGroup bullet = GeneralUtils.CECloneFromPool(BulletPrefab, transform.position).GetComponent<MolotovBulletGroup>();
         // Set before Explode so every fragment gets the thrower as its attacker.
         bullet.attacker = mThrower;
         bullet.Explode();
         GeneralUtils.CECloneFromPool(ExplodeEffectPrefab, transform.position);
         Destroy(gameObject);
    }

    public float throwStrength { get { return 11f; } }

    public float torqueStrength { get { return 10f; } }

    public GameObject thrower { set { mThrower = value; } }
}
