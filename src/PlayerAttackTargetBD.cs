/*
 * Behavior tree action that performs one attack on CurrentCommand.currentAttackTarget and succeeds
 * in the same tick. A weapon with isShootBullet faces left or right by the target's x position,
 * ejects a shell, shows a muzzle spark and fires a pooled bullet. Any other weapon hands a hit
 * straight to the target's IAttackableObject. Either way it then wears down the selected weapon,
 * spends one bullet for guns and plays the weapon's sound.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class PlayerAttackTargetBD : Action
{
    private PlayerObjectHolder bodyObjectHolder;
    private Rigidbody2D mRig;

    public override void OnAwake()
    {
        bodyObjectHolder = GetComponent<PlayerObjectHolder>();
        mRig = GetComponent<Rigidbody2D>();
    }

    public override TaskStatus OnUpdate()
    {
        var target = bodyObjectHolder.CurrentCommand.currentAttackTarget;
        if (bodyObjectHolder.CurrentCommand.weaponMeta.isShootBullet) // 如果是枪
        {
            // Only the horizontal direction is used: a target with a greater x is to the right,
            // and equal x counts as left.
            var dirV2 = target.transform.position.x - transform.position.x > 0 ? Vector2.right : Vector2.left;

            DoDumpShell(dirV2);
            DoDumpSpark(dirV2);
            DoShoot(dirV2, target);
        }
        else
        {
            DoColdWeaponAttack(target);
        }

        DropWeaponDurabilityAndBullet();
        SoundManger.instance.PlayFX(bodyObjectHolder.CurrentCommand.weaponMeta.soundFX);

        return TaskStatus.Success;
    }

    private void DoColdWeaponAttack(GameObject _target)
    {
        var attackable = _target.GetComponent<IAttackableObject>();
        attackable.OnReceiveHitInfo(GetHitInfoData());
    }

    private void DoShoot(Vector2 _shootDirV2, GameObject _target)
    {
        var bullet = GeneralUtils.CECloneFromPool(bodyObjectHolder.CurrentCommand.weaponMeta.BulletPrefab,
            bodyObjectHolder.gunPointPH.transform.position);
        var gunBullet = bullet.GetComponent<GunBullet>();
        gunBullet.Shoot(_shootDirV2, _target, GetHitInfoData(), this.gameObject);
        // Recoil pushes the shooter the opposite way horizontally; shooting right with recoil 3
        // applies an impulse of (-3, 0).
        if (bodyObjectHolder.CurrentCommand.weaponMeta.recoil > 0.0f)
        {
            var dir = _shootDirV2;
            dir.x = -dir.x;
            mRig.AddForce(dir * bodyObjectHolder.CurrentCommand.weaponMeta.recoil, ForceMode2D.Impulse);
        }
    }

    private void DoDumpShell(Vector2 _shootDirV2)
    {
        if (bodyObjectHolder.CurrentCommand.weaponMeta.ShellPrefab == null) return;

        // Facing right gives an angle of 95 to 120 degrees and facing left 60 to 85, so the
        // shell's tilt mirrors the shot direction.
        var angle = _shootDirV2 == Vector2.right
            ? 90f + Random.Range(5f, 30f)
            : 90f - Random.Range(5f, 30f);

        var shell = GeneralUtils.CECloneFromPool(bodyObjectHolder.CurrentCommand.weaponMeta.ShellPrefab,
            bodyObjectHolder.shellPH.transform.position);

        var rig = shell.GetComponent<Rigidbody2D>();
        var dir = GeneralUtils.GetDirectionWithAngle2D(angle);
        rig.AddForce(dir * 10f, ForceMode2D.Impulse);
        rig.angularVelocity = 1000;
    }

    private void DoDumpSpark(Vector2 _shootDirV2)
    {
        if (bodyObjectHolder.CurrentCommand.weaponMeta.SparkPrefab == null) return;

        var spark = GeneralUtils.CECloneFromPool(bodyObjectHolder.CurrentCommand.weaponMeta.SparkPrefab,
            bodyObjectHolder.gunPointPH.transform.position);
        // A negative x scale mirrors the spark for shots to the left.
        spark.transform.localScale = _shootDirV2 == Vector2.right ? Vector3.one : new Vector3(-1.0f, 1.0f, 1.0f);
    }

    private void DropWeaponDurabilityAndBullet()
    {
        var playerVo = VoManger.instance.playerVo;
        // Index -1 stands for the hand meta, which has no inventory slot whose durability or ammo
        // could be spent.
        if (playerVo.selectWeaponIndex != -1)
        {
            var itemVo = playerVo.weaponList[playerVo.selectWeaponIndex];
            playerVo.SubItemDurability(itemVo);

            if (bodyObjectHolder.CurrentCommand.weaponMeta.isShootBullet)
            {
                // 子弹的损耗
                var bulletItemVo =
                    playerVo.GetBagNoDurabilityItemVoByMetaID(bodyObjectHolder.CurrentCommand.weaponMeta.bulletMetaID);
                playerVo.SubItemVoNumInBag(bulletItemVo, 1);
            }
        }
    }

    private HitInfoData GetHitInfoData()
    {
        var data = new HitInfoData();
        data.attacker = gameObject;

        // The hit lands only when the roll is below missRate, so a larger missRate means more
        // hits, and zero energy lowers it by 0.5. Example: missRate 0.8 with no energy becomes
        // 0.3, and a roll of 0.5 then gives attackValue 0.
        var missRate = bodyObjectHolder.CurrentCommand.weaponMeta.missRate;

        if (VoManger.instance.playerVo.property.currentEnergy == 0)
        {
            missRate -= 0.5f;
        }

        if (Random.Range(0.0f, 1.0f) >= missRate)
        {
            data.attackValue = 0;
            data.isCriticalHit = false;
        }
        else
        {
            data.attackValue = bodyObjectHolder.CurrentCommand.weaponMeta.attackValue;
            data.isCriticalHit = false;
            // A critical hit multiplies damage by 1.5 and rounds down: attack 10 becomes 15, and
            // attack 7 becomes 10.
            if (Random.Range(0.0f, 1.0f) <= bodyObjectHolder.CurrentCommand.weaponMeta.criticalRate)
            {
                data.attackValue = Mathf.FloorToInt(data.attackValue * 1.5f);
                data.isCriticalHit = true;
            }
        }

        return data;
    }
}
