/*
 * Runs an NPC's attack from its current weapon meta. A gun ejects a shell, shows a spark, fires a
 * pooled bullet and may push the NPC back with recoil. A cold weapon hits the target directly. The
 * weapon meta is read into a field at the start of each attack, and the helper methods share it
 * from there. Each hit record rolls for miss and critical.
 */
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Common.AttackProxy
{
    //NPC的射击处理逻辑
    public class NPCAttackProxy : ActorAttackProxyBase
    {
        private NPCObjectHolder mObjectHolder;
        private MetaWeaponInfo mWeaponMeta;
        private Rigidbody2D mRig2D;

        protected override void Initialize()
        {
            mObjectHolder = GetComponent<NPCObjectHolder>();            
            mRig2D = GetComponent<Rigidbody2D>();
        }

        public override void NormalAttack(IAttackableObject _target)
        {
            GameObject enemy = _target.target;
            // The meta is read again on each attack, so a weapon swap takes effect on the next
            // shot.
            mWeaponMeta = mObjectHolder.weaponMeta;
            if (mWeaponMeta.isShootBullet)
            {
                // The aim is only horizontal and comes from the sign of the x difference. When the
                // x values are equal, the NPC fires left.
                var shootDirForce = enemy.transform.position.x - transform.position.x > 0 ? Vector2.right : Vector2.left;
                DoDumpShell(shootDirForce);
                DoDumpSpark(shootDirForce);
                DoShoot(shootDirForce, enemy);
            }
            else
            {
                DoColdWeaponAttack(enemy);
            }

            //播放开枪声音
            SoundManger.instance.PlayFX(mWeaponMeta.soundFX);
        }

        public override void SkillAttack(IAttackableObject _target)
        {
            NormalAttack(_target);
        }        

        //近战攻击
        private void DoColdWeaponAttack(GameObject _target)
        {
            IAttackableObject currentAttackableObject = _target.GetComponent<IAttackableObject>();
            currentAttackableObject.OnReceiveHitInfo(GetHitInfoData());
        }

        //射击
        private void DoShoot(Vector2 _shootDirV2, GameObject _target)
        {
            // The bullet comes from the pool at the muzzle anchor. It gets its own hit record and
            // the shooter object.
            var bulletGo = GeneralUtils.CECloneFromPool(mWeaponMeta.BulletPrefab,
                mObjectHolder.bulletOutPH.transform.position);
            GunBullet gunBulletHandler = bulletGo.GetComponent<GunBullet>();
            gunBulletHandler.Shoot(_shootDirV2, _target, GetHitInfoData(), gameObject);
            //后坐力
            if (mWeaponMeta.recoil > 0)
            {
                // Recoil mirrors x to push the NPC away from the shot. Example: a shot to the
                // right with recoil 2 gives an impulse of (-2, 0).
                var recoilDirV2 = _shootDirV2;
                recoilDirV2.x = -recoilDirV2.x;
                mRig2D.AddForce(recoilDirV2*mWeaponMeta.recoil,ForceMode2D.Impulse);
            }            
        }

        //抛出弹壳
        private void DoDumpShell(Vector2 _shootDirV2)
        {
            if (mWeaponMeta.ShellPrefab == null)
            {
                return;
            }

            // Shooting right gives an angle of 95 to 120 degrees, and shooting left gives 60 to
            // 85, so the two are mirror images around 90.
            var shootAngle = _shootDirV2 == Vector2.right
                ? 90 + Random.Range(5f, 30f)
                : 90 - Random.Range(5f, 30f);
            
            var shellGo = GeneralUtils.CECloneFromPool(mWeaponMeta.ShellPrefab,
                mObjectHolder.shellPH.transform.position);
            var shellRG = shellGo.GetComponent<Rigidbody2D>();

            var shootDirection = GeneralUtils.GetDirectionWithAngle2D(shootAngle);

            // A fixed impulse of 10 and a spin of 1000 are used for every shell, whatever the
            // weapon.
            shellRG.AddForce(shootDirection * 10, ForceMode2D.Impulse);
            shellRG.angularVelocity = 1000;
        }

        //开枪动画火花
        private void DoDumpSpark(Vector2 _shootDirV2)
        {
            if (mWeaponMeta.SparkPrefab == null)
            {
                return;
            }
            var sparkGo = GeneralUtils.CECloneFromPool(mWeaponMeta.SparkPrefab, mObjectHolder.sparkPH.transform.position);
            // A spark facing left is mirrored with an x scale of -1.
            sparkGo.transform.localScale = _shootDirV2 == Vector2.right
                        ? Vector3.one
                        : new Vector3(-1, 1, 1);
        }

        //获取伤害信息
        private HitInfoData GetHitInfoData()
        {
            var hitInfo = new HitInfoData();
            hitInfo.attacker = gameObject;

            // A roll at or above missRate gives zero damage. Only a roll below it deals the
            // actor's attackValue. Example: with a missRate of 0.8, about 80% of hits deal damage.
            var missRate = mWeaponMeta.missRate;
            if (Random.Range(0f, 1f) >= missRate)
            {
                hitInfo.attackValue = 0;
                hitInfo.isCriticalHit = false;
            }
            else
            {
                hitInfo.attackValue = mObjectHolder.metaActorProperty.attackValue;
                hitInfo.isCriticalHit = false;
                if (Random.Range(0f, 1f) <= mWeaponMeta.criticalRate)
                {
                    // A critical deals 1.5 times the damage, rounded down. Example: 15 becomes 22.
                    hitInfo.attackValue = Mathf.FloorToInt(hitInfo.attackValue * 1.5f);
                    hitInfo.isCriticalHit = true;
                }
            }
            return hitInfo;
        }
    }
}
