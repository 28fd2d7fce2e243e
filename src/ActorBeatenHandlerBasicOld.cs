/*
 * Reacts to each hit on an actor. Initialize caches the actor's BehaviorTree, every SpriteRenderer
 * under it, and the effect prefabs and anchor transforms; OnReceiveHitInfo is then called once per
 * hit. A subclass can take over a hit by returning true from HandleHitInfo. Otherwise the default
 * reaction runs: a white-red flash over the cached sprites, the beaten sound and a rare
 * behaviour-tree trigger. The damage number is spawned for every hit either way, so Initialize
 * must run before the first hit.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using BehaviorDesigner.Runtime;

public class ActorBeatenHandlerBasicOld
{
    private GameObject HitBloodFXPrefab;

    private GameObject HitNumFxPrefab;

    private SpriteRenderer[] mAllChildSpArray;

    private BehaviorTree mBehaviorTree;

    private Color mCurrentColor;

    private Transform mHitBloodPlayPosPH;

    private Transform mHitNumPlayPosPH;

    public ActorBeatenHandlerBasicOld()
    {
    }

    public void Initialize(GameObject _target, GameObject _HitBloodFXPrefab, GameObject _HitNumFXPrefab, Transform _hitBloodPlayPosPH, Transform _hitNumPlayPosPH)
    {
        this.mHitBloodPlayPosPH = _hitBloodPlayPosPH;
        this.HitBloodFXPrefab = _HitBloodFXPrefab;
        this.mHitNumPlayPosPH = _hitNumPlayPosPH;
        this.HitNumFxPrefab = _HitNumFXPrefab;
        this.mBehaviorTree = _target.GetComponent<BehaviorTree>();
        // Collected once here, including any renderer on the target itself; renderers added later
        // are not tinted by the flash.
        this.mAllChildSpArray = _target.GetComponentsInChildren<SpriteRenderer>();
        this.DoInitialzie(_target);
    }

    protected virtual void DoInitialzie(GameObject _target)
    { }

    public void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        // A true result skips the whole default reaction below, but never the damage number.
        if (!this.HandleHitInfo(_hitInfo))
        {
            this.PlayBloodChangeEffect();
            this.PlayHitBloodFX();
            SoundManger.instance.PlayFX(SoundManger.FX.Beaten_01);
            // The int overload of Random.Range excludes the max, giving 0..100; 11 of those 101
            // values pass, about a 10.9% chance per hit.
            if (UnityEngine.Random.Range(0, 101) <= 10)
            {
                this.mBehaviorTree.SetVariableValue("playBeatenEffectTrigger", true);
            }
        }
        this.PlayHitNumFX(_hitInfo.attackValue, _hitInfo.isCriticalHit);
    }

    protected virtual bool HandleHitInfo(HitInfoData _hitInfo)
    {
        return false;
    }

    private void PlayHitBloodFX()
    {
    }

    private void PlayHitNumFX(int _value, bool _isCriticalHit)
    {
        GameObject hitNumFx = GeneralUtils.CECloneFromPool(this.HitNumFxPrefab, this.mHitNumPlayPosPH.position);
        ActorHitNumEffect hitNumEffect = hitNumFx.GetComponent<ActorHitNumEffect>();
        hitNumEffect.PlayEffect(_value, _isCriticalHit);
    }

    private void PlayBloodChangeEffect()
    {
        if (this.mAllChildSpArray.Length > 0)
        {
            // Reset to white so the getter hands white to the tween as its end value, and the
            // flash settles on white even if an earlier tween left a tint.
            this.mCurrentColor = Color.white;
            // From() starts at red and runs to white in 0.1 s; three yoyo loops go red to white,
            // white to red, then red to white, 0.3 s in all.
            DOTween.To(new DOGetter<ColorWrapper>(delegate ()
            {
                return this.mCurrentColor;
            }), new DOSetter<ColorWrapper>(delegate (ColorWrapper x)
            {
                this.OnColorChange(x);
            }), Color.red, 0.1f).From<Tweener>().SetLoops<Tweener>(3, LoopType.Yoyo);
        }
    }

    private void OnColorChange(Color _color)
    {
        this.mCurrentColor = _color;
        SpriteRenderer[] spriteRendererArray = this.mAllChildSpArray;

        for (int i = 0; i < spriteRendererArray.Length; i++)
        {
            SpriteRenderer spriteRenderer = spriteRendererArray[i];
            spriteRenderer.color = this.mCurrentColor;
        }
    }
}
