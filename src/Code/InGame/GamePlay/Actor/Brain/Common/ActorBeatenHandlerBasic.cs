/*
 * Shared hit feedback for actor beaten handlers. A subclass must first call DoInitializeBasic with
 * the actor's object holder, which stores the holder and caches every SpriteRenderer below it.
 * PlayBetanRegularEffect then plays the hit sound, a pooled blood effect, a pooled damage number
 * and a red flash across the cached renderers.
 */
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening;

namespace Code.InGame.GamePlay.Actor.Brain.Common
{
    /// <summary>
    /// 玩家和僵尸角色都是需要各自处理被攻击类型
    /// 这个处理包括，时间状态的切换，播放特效，播放音效等
    /// 对上述的内容进行抽象。变化出玩家和僵尸自己的处理类
    /// </summary>
    public class ActorBeatenHandlerBasic
    {
        private ActorBTObjectHolderBasic mObjectHolderBasic;

        private Color mCurrentColor;
        private SpriteRenderer[] mAllChildSpArray;

        protected void DoInitializeBasic(ActorBTObjectHolderBasic _objectHolder)
        {
            mObjectHolderBasic = _objectHolder;

            //受击时，全身发红变成纯红，然后逐渐变成白色（0.1 * 3）
            mAllChildSpArray = _objectHolder.GetComponentsInChildren<SpriteRenderer>();
        }

        protected void PlayBetanRegularEffect(int _value, bool _isCriticalHit)
        {
            //播放受到普通攻击后的音效和特效
            SoundManger.instance.PlayFX(SoundManger.FX.Beaten_01);
            //播放打击出血特效
            GeneralUtils.CECloneFromPool(mObjectHolderBasic.HitBloodFXPrefab, GeneralUtils.GetRoundPos2D(mObjectHolderBasic.hitBloodPlayPosPH.position, 0.1f, 0.2f));

            //播放伤害数值刷新特效
            PlayHitNumFX(_value, _isCriticalHit);

            //更新血条
            PlayBloodChangeEffect();
        }

        private void PlayHitNumFX(int _value, bool _isCriticalHit)
        {
            // Spawned from the pool at hitNumPlayPosPH and given the damage value and critical
            // flag to display.
            GameObject hitNumObj = GeneralUtils.CECloneFromPool(mObjectHolderBasic.HitNumFXPrefab, mObjectHolderBasic.hitNumPlayPosPH.position);
            ActorHitNumEffect hitNumEffect = hitNumObj.GetComponent<ActorHitNumEffect>();
            hitNumEffect.PlayEffect(_value, _isCriticalHit);
        }

        protected void PlayBloodChangeEffect()
        {
            // An actor with no sprites gets no flash.
            if (mAllChildSpArray.Length <= 0)
            {
                return;
            }

            mCurrentColor = Color.white;
            // ColorWrapper lets DOTween drive a plain Color field, with a getter and OnColorChange
            // as the setter.
            var tweenObj = DOTween.To(() => (ColorWrapper)mCurrentColor, OnColorChange, Color.red, 0.1f);
            // From() reverses the tween so it runs red to white. Three Yoyo loops go red-white,
            // white-red, red-white, so the flash lasts 0.3 s and ends on white.
            tweenObj.From().SetLoops(3, LoopType.Yoyo);
        }

        private void OnColorChange(ColorWrapper pNewValue)
        {
            // Every cached renderer gets the same color, overwriting any tint it had.
            mCurrentColor = pNewValue.value;
            foreach (SpriteRenderer childSp in mAllChildSpArray)
            {
                childSp.color = mCurrentColor;
            }
        }
    }
}
