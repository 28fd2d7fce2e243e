/*
 * Gives zombies a melee hit. A single hit record is built at setup and then sent to the target of
 * the current command.
 */
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.AttackProxy
{
    //普通的Zombie攻击行为
    public class BasicZombieAttackProxy : ActorAttackProxyBase
    {
        private ZombieObjectHolder mObjectHolder;
        private HitInfoData mHitInfo;

        protected override void Initialize()
        {
            mObjectHolder = GetComponent<ZombieObjectHolder>();
            // The attack value is copied once, here, so later changes to the holder's property do
            // not reach the hits.
            mHitInfo = new HitInfoData
            {
                attacker = gameObject,
                attackValue = mObjectHolder.metaActorProperty.attackValue
            };
        }

        public override void NormalAttack(IAttackableObject _target)
        {
            // The victim comes from the holder's current command, not from the _target argument.
            IAttackableObject currentAttackableObject =
                mObjectHolder.CurrentCommand.currentAttackTarget.GetComponent<IAttackableObject>();
            currentAttackableObject.OnReceiveHitInfo(mHitInfo);
        }

        public override void SkillAttack(IAttackableObject _target)
        {
            NormalAttack(_target);
        }
    }
}
