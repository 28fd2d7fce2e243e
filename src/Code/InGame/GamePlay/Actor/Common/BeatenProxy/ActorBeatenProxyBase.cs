/*
 * Shared hit effects for monsters, NPCs and the player. DoInitializeBasic must run first, because
 * it stores the object holder and collects the child sprites. The regular effect plays a sound,
 * spawns pooled blood near an anchor, spawns a floating number and flashes the sprites red.
 * Subclasses override OnReceiveHitInfo to use these effects.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core.Surrogates;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Common.BeatenProxy
{
    //处理被击的效果(怪物,NPC,玩家)
    public class ActorBeatenProxyBase : MonoBehaviour
    {
        private Color mCurrentColor;

        private SpriteRenderer[] mAllChildSpArray;

        private ActorBTObjectHolderBasic mObjectHolderBasic;

        protected void DoInitializeBasic(ActorBTObjectHolderBasic _objectHolder)
        {
            mObjectHolderBasic = _objectHolder;
            // Sprites are collected only once, so child sprites added later are not tinted.
            mAllChildSpArray = _objectHolder.GetComponentsInChildren<SpriteRenderer>();
        }

        //发出拍打音效
        protected void PlayBetanRegularEffect(int _value,bool _isCriticalHit)
        {
            SoundManger.instance.PlayFX(SoundManger.FX.Beaten_01);
            //出现血液
            var fxGo = GeneralUtils.CECloneFromPool(mObjectHolderBasic.HitBloodFXPrefab,
                GeneralUtils.GetRoundPos2D(mObjectHolderBasic.hitBloodPlayPosPH.position, 0.1f, 0.2f));

            //飞出来的数字
            PlayHitNumFX(_value, _isCriticalHit);

            //血条闪烁
            PlayBloodChangeEffect();
        }

        protected void PlayHitNumFX(int _value,bool _isCriticalHit)
        {
            // The hit number is pooled at the anchor's position and shown with its value and
            // critical flag.
            var hitNumGo = GeneralUtils.CECloneFromPool(mObjectHolderBasic.HitNumFXPrefab, mObjectHolderBasic.hitNumPlayPosPH.position);
            var hitNumHandler = hitNumGo.GetComponent<ActorHitNumEffect>();
            hitNumHandler.PlayEffect(_value, _isCriticalHit);
        }

        //爆血效果(基于Tween)
        protected void PlayBloodChangeEffect()
        {
            //没有子节点的Sprite的话就不播放了
            if (mAllChildSpArray.Length<=0)
            {
                return;
            }

            // The colour is reset to white so the tween's end point is white each time.
            mCurrentColor = Color.white;
            // From() starts the tween at red and goes to white in 0.1s. Three yoyo loops run red,
            // white, red, white and end on white. OnColorChange applies each step.
            DOTween.To(()=> (ColorWrapper)mCurrentColor, OnColorChange, Color.red, 0.1f).From().SetLoops(3, LoopType.Yoyo);
        }

        private void OnColorChange(ColorWrapper pNewValue)
        {
            mCurrentColor = pNewValue.value;

            foreach (var spriteRenderer in mAllChildSpArray)
            {
                spriteRenderer.color = mCurrentColor;
            }
        }

        /// <summary>
        /// Does nothing here. Subclasses decide what a hit does.
        /// </summary>
        protected virtual void OnReceiveHitInfo(HitInfoData _hitInfo)
        {
            
        }

    }
}
