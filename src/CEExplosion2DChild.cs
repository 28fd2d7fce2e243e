/*
 * Drives one piece of a CEExplosion2D. FixedUpdate waits for the piece's Rigidbody2D to fall
 * asleep, then fades the sprite out and reports to the parent. OnRestore puts the sprite colour
 * and local position back for reuse, using the values captured in Initialize.
 */
using DG.Tweening;
using UnityEngine;

public class CEExplosion2DChild : CERecyclableObject
{
    /// <summary>
    /// Set when the fade starts, so the sleeping check triggers the fade and the parent report just
    /// once per explosion.
    /// </summary>
    protected bool mIsDuringDestory;
    protected CEExplosion2D mParent;
    protected Rigidbody2D mRig;
    private SpriteRenderer mSp;

    private Vector3 mStartPosV3;

    protected override void OnRestore()
    {
        mIsDuringDestory = false;
        if (mSp != null)
        {
            // White restores the full alpha that the fade took down to zero.
            mSp.color = Color.white;
        }
        transform.localPosition = mStartPosV3;
    }

    protected virtual void FixedUpdate()
    {
        //先近似认为子块停止运动就算动作结束
        if (!mIsDuringDestory)
        {
            if (mRig.IsSleeping())
            {
                mIsDuringDestory = true;
                // The parent is told only after the half-second fade completes.
                mSp.DOFade(0, 0.5f).OnComplete(() =>
                {
                    mParent.OnChildExplodeFinish();
                    GeneralUtils.CEResetVelocity2D(gameObject);
                }); 
            }
        }
    }

    public void SetParent(CEExplosion2D _parent)
    {
        mParent = _parent;
    }

    protected override void Initialize()
    {
        mStartPosV3 = transform.localPosition;
        mRig = GetComponent<Rigidbody2D>();
        mSp = GetComponent<SpriteRenderer>();
    }
}
