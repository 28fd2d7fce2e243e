/*
 * While IsMoveActorBySpeed is set, the actor takes exactly 1 damage from any hit. Otherwise hits
 * pass through unchanged.
 */
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Common.BeatenProxy
{
    //追击型僵尸,追击时攻击只造成1点伤害
    public class RitoPoliceBeatenProxy : ZombieBeatenProxy
    {
        protected override void OnReceiveHitInfo(HitInfoData _hitInfo)
        {
            if(mBrain.objectHolder.IsMoveActorBySpeed)
            {
                // The value is zeroed and then raised to at least 1.
                _hitInfo.attackValue = 0 * _hitInfo.attackValue;
                _hitInfo.attackValue = Mathf.Max(1, _hitInfo.attackValue);
            }

            base.OnReceiveHitInfo(_hitInfo);
        }
    }
}
