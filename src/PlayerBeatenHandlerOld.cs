/*
 * Applies incoming hits to the player's blood through the older beaten-handler base. DoInitialzie
 * finds the blood bar under the player's follow node and fills it from the player's property data.
 * HandleHitInfo subtracts positive attack values, redraws the bar and broadcasts a player-died
 * notification once blood reaches zero.
 */
using Code.InGame.GamePlay.Actor.Common.DataType;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using DG.Tweening;
using UnityEngine;

public class PlayerBeatenHandlerOld : ActorBeatenHandlerBasicOld
{
    //========================== 内部变量
    private PlayerFacade mPlayer;
    private GameObject mTarget;
    private ActorBloodBar mBloodBar;



    //========================== 外部函数
    protected override void DoInitialzie(GameObject _target)
    {
        this.mTarget = _target;
        this.mPlayer = _target.GetComponent<PlayerFacade>();
        this.mBloodBar = this.mPlayer.followNode.transform.Find("BloodBar").GetComponent<ActorBloodBar>();
        this.mBloodBar.Initialize((int)this.mPlayer.vo.currentBlood, (int)this.mPlayer.vo.maxBlood);
    }

    //========================== 内部函数
    protected override bool HandleHitInfo(HitInfoData _hitInfo)
    {
        // Returns true only on the killing hit; a zero-value hit (a miss) changes nothing and
        // returns false.
        if (_hitInfo.attackValue > 0)
        {
            this.mPlayer.vo.SubBlood(_hitInfo.attackValue);
            this.mBloodBar.Show((int)this.mPlayer.vo.currentBlood, (int)this.mPlayer.vo.maxBlood);
            // Blood is cast to int, so a value below 1 already counts as dead.
            if ((int)this.mPlayer.vo.currentBlood <= 0)
            {
                //Die
                CopyEngineFacade.NOTIFY.Broadcast("notify::CallToHandlerPlayerDied");
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
