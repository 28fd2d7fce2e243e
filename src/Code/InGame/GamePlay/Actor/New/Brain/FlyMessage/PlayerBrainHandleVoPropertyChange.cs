/*
 * Shows floating messages when the player's blood, energy or hunger goes up, and sets the
 * Animator's isWeak flag from blood. It keeps the integer value of each stat from the last check
 * and compares each property-change notification against them. Initialize subscribes to the
 * notification and Dispose unsubscribes.
 */
using UnityEngine;
using DG.Tweening;

namespace Code.InGame.GamePlay.Actor.New.Brain.FlyMessage
{
    //处理玩家属性变化的飘字以及播放特效
    public class PlayerBrainHandleVoPropertyChange
    {
        private PlayerBrainBD mBrain;
        private Animator mAnimator;

        /// <summary>
        /// These hold the integer part of each stat from the last check. They are the baseline for
        /// the gains that get shown.
        /// </summary>
        private int mLastCheckBlood;
        private int mLastCheckEnergy;
        private int mLastCheckHungry;

        public void Initialize(PlayerBrainBD _brain)
        {
            mBrain = _brain;
            mAnimator = mBrain.bodyObjectHolder.GetComponent<Animator>();

            var currentProperty = VoManger.instance.playerVo.property;
            // The baselines are seeded at setup, so the first notification shows only changes made
            // after that.
            mLastCheckBlood = (int)currentProperty.currentBlood;
            mLastCheckEnergy = (int)currentProperty.currentEnergy;
            mLastCheckHungry = (int)currentProperty.currentHungry;

            RefreshIsWeak();

            CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange", OnReceivePlayerPropertyChange);
        }

        /// <summary>
        /// This must be called to stop the callbacks after the brain is gone.
        /// </summary>
        public void Dispose()
        {
            CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange", OnReceivePlayerPropertyChange);
        }

        /*检查玩家是否虚弱状态,血量低于20%*/
        private void RefreshIsWeak()
        {
            var currentProperty = VoManger.instance.playerVo.property;
            // Both values are cut to integers and then divided. Example: 19/100 = 0.19 and 20/100
            // = 0.2, and both count as weak.
            mAnimator.SetBool("isWeak", (float)(int)currentProperty.currentBlood / (float)(int)currentProperty.maxBlood <= 0.2f);
        }

        private void OnReceivePlayerPropertyChange()
        {
            var currentProperty = VoManger.instance.playerVo.property;

            // Each message that is shown pushes the next one 0.8s later. Example: if blood and
            // hunger both rise, hunger appears at 0.8s.
            float flyDelay = 0;
            float flyOffsetDelay = 0.8f;

            //血量,播放飘字
            RefreshIsWeak();
            // Only a rise makes a message. Example: blood going from 50 to 65 shows "+15".
            if ((int)currentProperty.currentBlood > mLastCheckBlood)
            {
                var hitNumGo = GeneralUtils.CECloneFromPool(mBrain.bodyObjectHolder.HitNumFXPrefab, mBrain.bodyObjectHolder.hitNumPlayPosPH.position);
                var hitNumHandler = hitNumGo.GetComponent<ActorHitNumEffect>();
                hitNumHandler.PlayPositiveEffect(string.Format("<color=green>" + CopyEngineFacade.I18N.GetText("Common_Blood") + "+{0}",(int)currentProperty.currentBlood - mLastCheckBlood),flyDelay);
                flyDelay += flyOffsetDelay;
            }

            //能量
            if ((int)currentProperty.currentEnergy > mLastCheckEnergy)            
            {
                var hitNumGo = GeneralUtils.CECloneFromPool(mBrain.bodyObjectHolder.HitNumFXPrefab, mBrain.bodyObjectHolder.hitNumPlayPosPH.position);
                var hitNumHandler = hitNumGo.GetComponent<ActorHitNumEffect>();
                hitNumHandler.PlayPositiveEffect(string.Format("<#00aeff>" + CopyEngineFacade.I18N.GetText("Common_Energy") + "+{0}", (int)currentProperty.currentEnergy - mLastCheckEnergy), flyDelay);
                flyDelay += flyOffsetDelay;
            }

            if ((int)currentProperty.currentHungry > mLastCheckHungry)
            {
                var hitNumGo = GeneralUtils.CECloneFromPool(mBrain.bodyObjectHolder.HitNumFXPrefab, mBrain.bodyObjectHolder.hitNumPlayPosPH.position);
                var hitNumHandler = hitNumGo.GetComponent<ActorHitNumEffect>();
                hitNumHandler.PlayPositiveEffect(string.Format("<#ffc000>" + CopyEngineFacade.I18N.GetText("Common_Hungry") + "+{0}", (int)currentProperty.currentHungry - mLastCheckHungry), flyDelay);
            }

            // The baselines are updated on every notification, including drops, so a drop followed
            // by a rise shows only that rise.
            mLastCheckBlood = (int)currentProperty.currentBlood;
            mLastCheckEnergy = (int)currentProperty.currentEnergy;
            mLastCheckHungry = (int)currentProperty.currentHungry;

        }
        
    }
}
