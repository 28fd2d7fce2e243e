/*
 * A pooled bullet that hits by horizontal position only. Shoot hits at once if the target is
 * within 1 unit in x. Otherwise it launches with an impulse, and Update hits once the bullet is
 * within 0.2 units of the target's x. A 3-second Invoke recycles a bullet that never gets there. A
 * hit passes the HitInfoData to the target's IAttackableObject and recycles the bullet.
 */
using UnityEngine;

public class GunBullet : CERecyclableObject
{
    private HitInfoData mHitInfo;

    private Rigidbody2D mRig;

    private GameObject mTarget;

    private float mTargetPosX;

    private Transform mSelfTrans;

    public float speed = 8f;

    protected override void Initialize()
    {
        mRig = GetComponent<Rigidbody2D>();
    }

    public void Shoot(Vector2 _dirV2, GameObject _target, HitInfoData _hitInfo, GameObject _shooter)
    {
        mTarget = _target;
        mHitInfo = _hitInfo;
        mSelfTrans = transform;
        // Only the target's x at shot time is stored, so later target movement does not change
        // where the bullet hits.
        mTargetPosX = _target.transform.position.x;
        if (Mathf.Abs(mSelfTrans.position.x - mTargetPosX) <= 1)
        {
            OnHitOnTarget();
        }
        else
        {
            Invoke("OnTimeUp", 3f);
            mRig.AddForce(_dirV2 * speed, ForceMode2D.Impulse);
            // A leftward direction mirrors the sprite with a -1 x scale.
            if (_dirV2.x < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.localScale = Vector3.one;
            }
        }
    }

    private void Update()
    {
        if (Mathf.Abs(mSelfTrans.position.x - mTargetPosX) <= 0.2f)
        {
            OnHitOnTarget();
        }
        
    }

    private void OnHitOnTarget()
    {
        // Cancelling the pending OnTimeUp stops a pooled bullet from being recycled a second time
        // later.
        CancelInvoke();
        // A target destroyed during the flight takes no hit; the bullet still goes back to the pool.
        if (mTarget != null)
        {
            IAttackableObject attackable = mTarget.GetComponent<IAttackableObject>();
            attackable.OnReceiveHitInfo(mHitInfo);
        }
        GeneralUtils.CERecylseToPool(gameObject);
    }
    

    private void OnTimeUp()
    {
        GeneralUtils.CERecylseToPool(gameObject);
    }
    


}
