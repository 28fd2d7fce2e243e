/*
 * A beaten handler that reduces every hit taken while the actor moves by speed to an attack value
 * of 1, then continues with the base zombie handling.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Brain.Zombie.Beaten
{
    public class RitoPoliceBeatenHandler : ZombieBeatenHandler
    {
        protected override void OnReceiveHitInfo(HitInfoData _hitInfo)
        {
            if (mBrain.objectHolder.IsMoveActorBySpeed)
            {
                Debug.Log("移动中,减伤");
                // Multiplying by 0 and then clamping up to 1 means any hit while moving does
                // exactly 1, for example 30 becomes 0 and then 1.
                _hitInfo.attackValue = 0 * _hitInfo.attackValue;
                _hitInfo.attackValue = Mathf.Max(1, _hitInfo.attackValue);
            }

            base.OnReceiveHitInfo(_hitInfo);
        }
    }
}
