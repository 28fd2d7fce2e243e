/*
 * Behavior tree action that swaps the player's visible weapon to match CurrentCommand.weaponMeta
 * on the PlayerObjectHolder. It hides the previously spawned weapon and bullet icon and clones
 * fresh ones from the pool. For guns it also repoints the holder's gunPointPH and shellPH at
 * children of the new model, which the attack task later uses to place bullets, sparks and shells.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class ChangeWeaponActionBD : Action
{
    private PlayerObjectHolder bodyObjectHolder;

    /// <summary>
    /// Both references belong to this task instance; on the next run they are only hidden and
    /// dropped before new ones are spawned.
    /// </summary>
    private GameObject mCurrentWeaponGo;
    private GameObject mBulletIconGo;

    public override void OnAwake()
    {
        bodyObjectHolder = GetComponent<PlayerObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        // 替换掉现有的weapon
        if (mCurrentWeaponGo != null)
        {
            mCurrentWeaponGo.SetActive(false);
            mCurrentWeaponGo = null;
        }

        if (bodyObjectHolder.CurrentCommand.weaponMeta.weaponType != MetaWeaponInfo.WEAPON_TYPE.NONE) // 如果是徒手 就不换了
        {
            mCurrentWeaponGo = GeneralUtils.CECloneFromPool(bodyObjectHolder.CurrentCommand.weaponMeta.WeaponPrefab);
            mCurrentWeaponGo.transform.parent = bodyObjectHolder.weaponRigTrans;
            GeneralUtils.CEReset(mCurrentWeaponGo);
        }

        // 替换子弹、弹头UI

        if (mBulletIconGo != null)
        {
            mBulletIconGo.SetActive(false);
            mBulletIconGo = null;
        }

        // gunPointPH and shellPH come from the new gun model.
        if (bodyObjectHolder.CurrentCommand.weaponMeta.isShootBullet)
        {
            mBulletIconGo = GeneralUtils.CECloneFromPool(bodyObjectHolder.CurrentCommand.weaponMeta.BulletIconPrefab);
            mBulletIconGo.transform.SetParent(bodyObjectHolder.bulletIconPH);
            mBulletIconGo.transform.localPosition = Vector3.zero;
            var icon = mBulletIconGo.GetComponent<GunBulletIconCp>();
            icon.Initialize(bodyObjectHolder.CurrentCommand.weaponMeta);

            // 获取枪的枪口特效点和弹壳抛出点
            bodyObjectHolder.gunPointPH = mCurrentWeaponGo.transform.Find("sparkPH");
            bodyObjectHolder.shellPH = mCurrentWeaponGo.transform.Find("shellPH");
        }
        return TaskStatus.Success;
    }
}
