/*
 * Removes its target, by default its own GameObject, by pooling or Destroy, triggered according to
 * type. PHYISC_2D_SLEEP waits in FixedUpdate for the Rigidbody2D to sleep and fades the sprite
 * first; PARTICLE polls the ParticleSystem every half second from OnRestore. CallToDestory works
 * for any type and is the only trigger for ANIMTION_CALL. Initialize caches the components these
 * checks need, OnRestore resets fade state for reuse, and OnRecyle stops pending polls.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SelfDestoryable : CERecyclableObject
{
    public enum TYPE
    {
        ANIMTION_CALL,
        PHYISC_2D_SLEEP,
        PARTICLE,
    }
    

    public TYPE type;
    public bool isUseObjectPool;
    public GameObject target;

    private ParticleSystem mFX;
    private Rigidbody2D mRig2D;
    private SpriteRenderer mSp;
    private bool mIsDuringDestory;

    /// <summary>
    /// Checked every physics step; the fade is started once for each use.
    /// </summary>
    public void FixedUpdate()
    {
        if(type != TYPE.PHYISC_2D_SLEEP)
        {
            return;
        }

        if (mRig2D != null)
        {
            if (!mIsDuringDestory && mRig2D.IsSleeping())
            {
                // The flag is set before the fade starts, so later physics steps while the body
                // still sleeps don't start another fade; OnRestore clears it.
                mIsDuringDestory = true;
                DoDestory();
            }
        }
        else
        {
            Debug.LogWarning("Rig2D is null");
        }
    }

    public void CallToDestory()
    {
        DoDestory();
    }

    private IEnumerator CheckIfAlive()
    {
        if(type != TYPE.PARTICLE)
            yield break;

        // IsAlive(true) also counts child systems. While any system is alive, a new check is
        // started after 0.5 seconds.
        if (!mFX.IsAlive(true))
        {
            DoDestory();
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(CheckIfAlive());
        }
    }

    private void DoDestory()
    {
        if (target == null)
        {
            target = gameObject;
            
        }

        if (type == TYPE.PHYISC_2D_SLEEP)
        {
            SpriteRenderer sp = target.GetComponent<SpriteRenderer>();
            // DOTween fades alpha to 0 over 0.5 seconds. Velocity is zeroed before pooling so a
            // reused object doesn't keep its old motion.
            sp.DOFade(0, 0.5f).OnComplete(() =>
            {
                if (isUseObjectPool)
                {
                    target.CEResetVelocity2D();
                    target.CERecylseToPool();
                }
                else
                {
                    Destroy(target);
                }
            });
        }
        else
        {
            if (isUseObjectPool)
            {
                target.CERecylseToPool();
            }
            else
            {
                Destroy(target);
            }
        }
    }

    protected override void Initialize()
    {
        if (target == null)
        {
            target = gameObject;
        }
        switch (type)
        {
            case TYPE.PHYISC_2D_SLEEP:
                mRig2D = GetComponent<Rigidbody2D>();
                break;
            case TYPE.PARTICLE:
                mFX = GetComponent<ParticleSystem>();
                break;
        }

        mSp = GetComponent<SpriteRenderer>();
    }

    protected override void OnRestore()
    {
        mIsDuringDestory = false;
        if (mSp != null)
        {
            // Undoes the alpha fade so a reused sprite is visible again.
            mSp.color = Color.white;
        }

        if (type == TYPE.PARTICLE)
            StartCoroutine(CheckIfAlive());
    }

    protected override void OnRecyle()
    {
        StopAllCoroutines();   
    }
}
