/*
 * A ScriptableObject asset, made from the Meta/WeaponInfo menu, holding a weapon's range, damage,
 * cooldown, hit and critical values, recoil, its bullet, shell, spark, weapon and icon prefabs,
 * its type, bullet metaID and sound effect.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Meta/WeaponInfo")]
public class MetaWeaponInfo : ScriptableObject {

	public enum WEAPON_TYPE
	{
		NONE,
		COLD_WEAPON,
		/// <summary>
		/// 手枪或者连发
		/// </summary>
		PISTOL,
		REFILE
	}

    [Tooltip("武器的攻击范围")]
    public float attackRange;

    [Tooltip("武器的攻击力")]
    public int attackValue;

    [Tooltip("武器间隔时间")]
    public float coolDown;

    [Tooltip("武器命中率")]
    public float missRate;
    /// <summary>
    /// 仅仅做装饰效果, 跟子弹散布
    /// </summary>
    [Tooltip("武器暴击率")]
    public float criticalRate;
    [Tooltip("武器后座力")]
    public float recoil;

    [Tooltip("子弹")]
    public GameObject BulletPrefab;
    [Tooltip("子弹壳")]
    public GameObject ShellPrefab;
    [Tooltip("武器火花")]
    public GameObject SparkPrefab;
    [Tooltip("武器本身")]
    public GameObject WeaponPrefab;

    [Tooltip("武器类型")]
    public WEAPON_TYPE weaponType;

    [Tooltip("子弹的MetaID")]
    public string bulletMetaID;
    [Tooltip("头顶的子弹数量Icon的Prefab")]
    public GameObject BulletIconPrefab;

    public SoundManger.FX soundFX;

    /// <summary>
    /// This is derived from weaponType, so it is read-only and hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public bool isShootBullet
    {
        get {
            // True only for PISTOL and REFILE; NONE and COLD_WEAPON do not shoot bullets.
            if (weaponType == WEAPON_TYPE.PISTOL || weaponType == WEAPON_TYPE.REFILE)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
