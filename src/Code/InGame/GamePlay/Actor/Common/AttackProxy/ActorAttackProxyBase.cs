/*
 * Base for attack behaviours. Unity's Awake calls the virtual Initialize once, and subclasses
 * override the normal and skill attacks, which do nothing here.
 */
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Common.AttackProxy
{
    //攻击行为抽象
    public class ActorAttackProxyBase : MonoBehaviour
    {
        /// <summary>
        /// Subclasses set themselves up by overriding Initialize, not Awake.
        /// </summary>
        protected void Awake()
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
        }

        public virtual void NormalAttack(IAttackableObject _target)
        {
        }

        public virtual void SkillAttack(IAttackableObject _target)
        {
        }
    }
}
