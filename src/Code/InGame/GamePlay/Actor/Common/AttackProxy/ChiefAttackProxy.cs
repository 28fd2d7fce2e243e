/*
 * Gives the chief a skill that throws a bomb prefab from an anchor with an impulse and an optional
 * spin. It then calls a helper that spawns a wave of zombies. Its normal attack is the basic
 * zombie hit it inherits.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.AttackProxy
{    
    public class ChiefAttackProxy : BasicZombieAttackProxy
    {
        //丢出去炸弹的预制
        public GameObject SkillBulletPrefab;

        //丢炸弹的锚点
        private Transform mSkillBulletPH;

        protected override void Initialize()
        {
            // The anchor must be a child named SkillBulletPH. The base setup then reads the holder
            // and the attack value.
            mSkillBulletPH = transform.Find("SkillBulletPH");
            base.Initialize();
        }

        public override void SkillAttack(IAttackableObject _target)
        {
            //实例化炸弹
            GameObject skillBulletGo = GameObject.Instantiate(SkillBulletPrefab);
            skillBulletGo.transform.position = mSkillBulletPH.position;
            Rigidbody2D thrownObjectRG = skillBulletGo.GetComponent<Rigidbody2D>();
            IThrowableObject thrownObject = skillBulletGo.GetComponent<IThrowableObject>();
            thrownObject.thrower = gameObject;

            //基于角度的抛出
            var throwDirection = GeneralUtils.GetDirectionWithAngle2D(transform.localScale.x > 0 ? 30 : 150);

            // Throw angle: facing right (localScale.x > 0) uses 30 degrees, otherwise 150, which
            // mirrors the arc. The impulse size comes from the bomb's own throwStrength.
            thrownObjectRG.AddForce(throwDirection * thrownObject.throwStrength, ForceMode2D.Impulse);

            if (thrownObject.torqueStrength > 0)
            {
                // The spin turns against the facing: negative torque when facing right and
                // positive when facing left. It is applied only when torqueStrength is above zero.
                thrownObjectRG.AddTorque(transform.localScale.x > 0 ? -thrownObject.torqueStrength : thrownObject.torqueStrength);
            }

            //召唤生成僵尸
            GameLogicUtils.CreateZombieWaveOnScene();
        }
    }
}
