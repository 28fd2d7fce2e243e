/*
 * Shows floating gain text when the player's blood, energy or hunger goes up. Initialize snapshots
 * the three values as ints and subscribes to the property-change notification. Each notification
 * compares the current values with the snapshot, spawns one pooled text effect for each stat that
 * rose, and then refreshes the snapshot. Dispose must be called to remove the listener.
 */
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using DG.Tweening;
using UnityEngine;

public class PlayerEffectHandler
{
    //==================================
    //内部变量
    private PlayerFacade mPlayer;
    /// <summary>
    /// The int snapshots from the last check; a rise is measured against these, so fractional gains
    /// below 1 may show nothing.
    /// </summary>
    private int mLastCheckBlood;
    private int mLastCheckEnergy;
    private int mLastCheckHungry;

    //==================================
    //外部函数
    public PlayerEffectHandler()
    {
    }

    public void Initialize(PlayerFacade _player)
    {
        this.mPlayer = _player;
        PlayerProperty vo = VoManger.instance.playerVo.property;
        this.mLastCheckBlood = (int)vo.currentBlood;
        this.mLastCheckEnergy = (int)vo.currentEnergy;
        this.mLastCheckHungry = (int)vo.currentHungry;
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange",this.OnReceivePlayerPropertyChange);
    }

    public void Dispose()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange",this.OnReceivePlayerPropertyChange);
    }

    private void OnReceivePlayerPropertyChange()
    {
        PlayerProperty vo = VoManger.instance.playerVo.property;
        // Each popup shown gets an order 0.8 higher than the one before, so blood, energy and
        // hunger gains get 0, 0.8 and 1.6 when all three rise.
        float order = 0.0f;
        float delta = 0.8f;
        if((int)vo.currentBlood > this.mLastCheckBlood)
        {
            GameObject effect = GeneralUtils.CECloneFromPool(this.mPlayer.HitNumFXPrefab, this.mPlayer.hitNumPlayPosPH.position);
            ActorHitNumEffect hitNumEffect = effect.GetComponent<ActorHitNumEffect>();
            // The text is a colour tag, then the localized label, then "+" and the gain; blood
            // going from 50 to 62 shows "+12".
            string popupText = string.Format("<color=green>" + CopyEngineFacade.I18N.GetText("Common_Blood") + "+{0}", (int)vo.currentBlood - this.mLastCheckBlood);
            hitNumEffect.PlayPositiveEffect(popupText, order);
            order += delta;
        }
        if ((int)vo.currentEnergy > this.mLastCheckEnergy)
        {
            GameObject effect = GeneralUtils.CECloneFromPool(this.mPlayer.HitNumFXPrefab, this.mPlayer.hitNumPlayPosPH.position);
            ActorHitNumEffect hitNumEffect = effect.GetComponent<ActorHitNumEffect>();
            string popupText = string.Format("<#00aeff>" + CopyEngineFacade.I18N.GetText("Common_Energy") + "+{0}", (int)vo.currentEnergy - this.mLastCheckEnergy);
            hitNumEffect.PlayPositiveEffect(popupText, order);
            order += delta;
        }
        if ((int)vo.currentHungry > this.mLastCheckHungry )
        {
            GameObject effect = GeneralUtils.CECloneFromPool(this.mPlayer.HitNumFXPrefab, this.mPlayer.hitNumPlayPosPH.position);
            ActorHitNumEffect hitNumEffect = effect.GetComponent<ActorHitNumEffect>();
            string popupText = string.Format("<#ffc000>" + CopyEngineFacade.I18N.GetText("Common_Hungry") + "+{0}", (int)vo.currentHungry - this.mLastCheckHungry);
            hitNumEffect.PlayPositiveEffect(popupText, order);
        }
        // Snapshots are refreshed even when values fell, so a later rise is measured from the
        // lowered value.
        this.mLastCheckBlood = (int)vo.currentBlood;
        this.mLastCheckEnergy = (int)vo.currentEnergy;
        this.mLastCheckHungry = (int)vo.currentHungry;
    }
}
