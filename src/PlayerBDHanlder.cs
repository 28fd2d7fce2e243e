/*
 * Connects the player's behavior tree to gameplay effects. Initialize looks up child transforms by
 * name, registers handlers for the tree's events and caches the tree's shared "vo" attribute data.
 * Search and attack enter/quit events become engine notifications, and a throw event spawns and
 * launches an item. An attack event either fires a pooled bullet with shell and muzzle effects or
 * hits the target directly, then spends weapon durability and a bullet and plays the weapon sound.
 * SetWeaponMeta must run before any attack event, because the attack path reads the current weapon
 * meta and, for shooting weapons, the gun and shell points it finds.
 */
using BehaviorDesigner.Runtime;
using Code.InGame.GamePlay.Actor.Common.DataType;
using Code.InGame.GamePlay.Actor.Common.IF;
using Code.InGame.GamePlay.ObjectPool.CEPool.PoolObject;
using Code.InGame.GamePlay.ObjectPool.MetaConfig;
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using CopyEngine;
using UnityEngine;

public class PlayerBDHanlder
{
    /// <summary>
    /// Set only by SetWeaponMeta and null until then; the attack, damage and spending paths all
    /// read it.
    /// </summary>
    private MetaWeaponInfo mCurrentWeaponMeta;
    private Transform mGunPointPH;
    private PlayerFacade mPlayer;
    private Transform mShellPointPH;
    private GameObject mSearchAnimation;
    private SharedActorCommandStack mSharedCommandStack;
    private SharedActorCommand mSharedCurrentCommand;
    private SharedBool mSharedNewCommandArriveTrigger;
    private Transform mThrowPH;
    private Transform mWeaponRigTrans;
    /// <summary>
    /// The tree's shared attribute data; its bulletNum is overwritten after each shot so the tree
    /// sees the bag's remaining count.
    /// </summary>
    private ActorAttributeData mBDShareVo;

    //===================================================================================
    // 构造函数
    public PlayerBDHanlder()
    {
    }

    //========================================= 
    // 初始化
    public void Initialize(PlayerFacade _player)
    {
        this.mPlayer = _player;
        this.mWeaponRigTrans = this.mPlayer.transform.Find("weapon_rig");
        // The searchsmoke child is required: Find returns null when it is absent, and the
        // .gameObject access would then throw.
        this.mSearchAnimation = this.mPlayer.transform.Find("searchsmoke").gameObject;
        this.mThrowPH = this.mPlayer.transform.Find("throwPH");
        // Register the event listener with the behavior tree
        BehaviorTree behaviorTree = _player.GetComponent<BehaviorTree>();
        behaviorTree.RegisterEvent<object>(BDConfig.EVENT.ENTER_SEARCH_COMMAND.ToString(), this.OnEnterSearchCommand);
        behaviorTree.RegisterEvent(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), this.OnQuitSearchCommand);
        behaviorTree.RegisterEvent(AnimationConfig.EVENT.SEARCH_FINISH.ToString(), this.OnQuitSearchCommand); //动画播放完毕自动退出
        behaviorTree.RegisterEvent<object>(BDConfig.EVENT.ENTER_MOVE_AND_ATTACK_COMMAND.ToString(), this.OnEnterAttackCommand);
        behaviorTree.RegisterEvent(BDConfig.EVENT.PLAY_ATTACK_COMMAND_QUIT.ToString(), this.OnQuitAttackCommand);
        behaviorTree.RegisterEvent<object>(BDConfig.EVENT.ATTACK_TARGET.ToString(), this.OnReceiveAttackEvent);
        behaviorTree.RegisterEvent(BDConfig.EVENT.WANT_SHOOT_BUT_NO_BULLET.ToString(), this.OnReceiveWantShootButNoBulletEvent);
        behaviorTree.RegisterEvent<object>(BDConfig.EVENT.THROW_ITEM.ToString(), this.OnTriggerThrowItem);
        // Cached once, so later writes to bulletNum reach the same shared object the tree reads.
        this.mBDShareVo = ((SharedActorAttributeData)behaviorTree.GetVariable("vo")).Value;
    }

    /// <summary>
    /// The event payload must be a prefab GameObject; it is instantiated, not taken from the pool,
    /// at the throw point and must carry a Rigidbody2D and an IThrowableObject component.
    /// </summary>
    private void OnTriggerThrowItem(object _target)
    {
        GameObject prefab = (GameObject)_target;
        GameObject throwItem = GameObject.Instantiate(prefab);
        throwItem.transform.position = this.mThrowPH.position;
        SceneActiveCreateStuffBasic createStuff = throwItem.GetComponent<SceneActiveCreateStuffBasic>();
        if(createStuff != null)
        {
            createStuff.FirstTimeCreate();
        }
        Rigidbody2D body = throwItem.GetComponent<Rigidbody2D>();
        IThrowableObject throwable = throwItem.GetComponent<IThrowableObject>();
        throwable.thrower = mPlayer.gameObject;
        // Positive localScale.x (facing right) throws at 60 degrees, otherwise at 120; the two
        // angles mirror each other about 90.
        Vector3 dir = GeneralUtils.GetDirectionWithAngle2D((this.mPlayer.transform.localScale.x > 0) ? 60:120);
        body.AddForce(dir * throwable.throwStrength,ForceMode2D.Impulse);
        if (throwable.torqueStrength > 0)
        {
            // The torque sign is flipped by facing; in Unity 2D negative torque turns clockwise,
            // so a right-facing throw spins clockwise and a left-facing one counter-clockwise.
            body.AddTorque((this.mPlayer.transform.localScale.x > 0) ? -throwable.torqueStrength : throwable.torqueStrength);
        }
    }

    private void OnEnterSearchCommand(object _searchTarget)
    {
        Debug.Log("On Receive : OnEnterSearchCommand");
        // The payload is cast to GameObject, so the tree must send the search target as one.
        CopyEngineFacade.NOTIFY.Broadcast<GameObject>("notify::playerEnterSearch",(GameObject)_searchTarget);
    }

    private void OnQuitSearchCommand()
    {
        Debug.Log("On Receive : OnQuitSearchCommand");
        CopyEngineFacade.NOTIFY.Broadcast("notify::playerQuitSearch");
        this.mSearchAnimation.SetActive(false);
        // Only the first child of the weapon rig is put back at its local origin when the search
        // ends.
        if (mWeaponRigTrans.childCount > 0)
        {
            Transform weapon = mWeaponRigTrans.GetChild(0);
            weapon.localPosition = Vector3.zero;
        }
    }

    private void OnEnterAttackCommand(object _attackTarget)
    {
        CopyEngineFacade.NOTIFY.Broadcast<GameObject>("notify::playerEnterAttack",(GameObject)_attackTarget);
    }

    private void OnQuitAttackCommand()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::playerQuitAttack");
    }

    public void SetWeaponMeta(MetaWeaponInfo _meta, GameObject _weaponGo)
    {
        this.mCurrentWeaponMeta = _meta;
        // Gun and shell points are only looked up for non-NONE shooting weapons. The old ones
        // stay otherwise, which matters for shooting in OnReceiveAttackEvent.
        if (this.mCurrentWeaponMeta.weaponType != MetaWeaponInfo.WEAPON_TYPE.NONE && this.mCurrentWeaponMeta.isShootBullet)
        {
            this.mGunPointPH = _weaponGo.transform.Find("sparkPH");
            this.mShellPointPH = _weaponGo.transform.Find("shellPH");
        }
    }

    //============================== 接受事件
    private void OnReceiveAttackEvent(object _target)
    {
        GameObject target = (GameObject)_target;
        if (this.mCurrentWeaponMeta.isShootBullet) /// 射击
        {
            // Only the sign of the x difference counts, so the shot is always horizontal; a target
            // at exactly the same x is shot to the left.
            Vector2 dir = (target.transform.position.x - this.mPlayer.transform.position.x) > 0 ? Vector2.right : Vector2.left;
            // The shell and spark are spawned before the bullet, all using the same left or right
            // direction.
            this.DoDumpShell(dir);
            this.DoDumpSpark(dir);
            this.DoShoot(dir, target);
        }
        else // 徒手.近战
        {
            this.DoColdWeaponAttack(target);
        }
        //--------- 消耗 耐久\子弹 -----------
        this.DropWeaponDurabilityAndBullet();
        //声音
        SoundManger.instance.PlayFX(mCurrentWeaponMeta.soundFX);
    }

    private void DoColdWeaponAttack(GameObject _target)
    {
        IAttackableObject attackable = _target.GetComponent<IAttackableObject>();
        attackable.OnReceiveHitInfo(this.GetHitInfoData());
    }

    //=========================== 镜头接口
    private void DoShoot(Vector2 _shootDirV2, GameObject _target)
    {
        // The bullet comes from the pool at the gun point found by SetWeaponMeta, so a shooting
        // weapon needs a "sparkPH" child.
        GameObject bullet = GeneralUtils.CECloneFromPool(this.mCurrentWeaponMeta.BulletPrefab, this.mGunPointPH.transform.position);
        GunBullet gunBullet = bullet.GetComponent<GunBullet>();
        gunBullet.Shoot(_shootDirV2, _target, this.GetHitInfoData(), this.mPlayer.gameObject);
    }

    //============================= 抛壳\弹闪
    private void DoDumpShell(Vector2 _shootDirV2)
    {
        if (this.mCurrentWeaponMeta.ShellPrefab != null)
        {
            // The shell angle sits on the other side of 90 from the shot: 95 to 120 degrees when
            // shooting right, 60 to 85 when shooting left.
            float angle = _shootDirV2 == Vector2.right ? (90 + UnityEngine.Random.Range(5f, 30f)) : (90 - UnityEngine.Random.Range(5f, 30f));
            GameObject shellModel = GeneralUtils.CECloneFromPool(this.mCurrentWeaponMeta.ShellPrefab, this.mShellPointPH.transform.position);
            Rigidbody2D shellBody = shellModel.GetComponent<Rigidbody2D>();
            Vector3 forceDir = GeneralUtils.GetDirectionWithAngle2D(angle);
            // The impulse is ten times the direction; angularVelocity in Unity 2D is in degrees
            // per second, so the shell turns at 1000 degrees per second.
            shellBody.AddForce(forceDir * 10, ForceMode2D.Impulse);
            shellBody.angularVelocity = 1000;
        }
    }

    private void DoDumpSpark(Vector2 _shootDirV2)
    {
        if (this.mCurrentWeaponMeta.SparkPrefab != null)
        {
            GameObject spark = GeneralUtils.CECloneFromPool(this.mCurrentWeaponMeta.SparkPrefab, this.mGunPointPH.transform.position);
            // A negative x scale mirrors the muzzle flash for left shots.
            spark.transform.localScale = _shootDirV2 == Vector2.right ? Vector3.one : new Vector3(-1f, 1f, 1f);
        }
    }

    private void DropWeaponDurabilityAndBullet()
    {
        PlayerVo vo = VoManger.instance.playerVo;
        // With index -1 nothing is spent: neither durability nor bullets.
        if(vo.selectWeaponIndex != -1)
        {
            ItemVo weaponVo = vo.weaponList[vo.selectWeaponIndex];
            vo.SubItemDurability(weaponVo);
            if(mCurrentWeaponMeta.isShootBullet) //冷兵器不需要获取子弹
            {
                // The bullet item is found by the weapon meta's bulletMetaID; one is removed and
                // the item's new count is copied to the tree's shared bulletNum.
                ItemVo bulletVo = vo.GetBagNoDurabilityItemVoByMetaID(this.mCurrentWeaponMeta.bulletMetaID);
                vo.SubItemVoNumInBag(bulletVo, 1);
                this.mBDShareVo.bulletNum = (int)bulletVo.num;
            }
        }
    }

    private void OnReceiveWantShootButNoBulletEvent()
    {
        Debug.Log("Want shoot but no bullet");
    }

    /// <summary>
    /// Builds a fresh hit record for each attack. The hit lands only when a roll in 0..1 is below
    /// missRate, so missRate acts as the chance to land: 0.8 lands about 80% of the time. At zero
    /// energy it drops by 0.5, so 0.8 becomes 0.3. A critical hit multiplies the attack by 1.5 and
    /// floors it, so 7 becomes 10.
    /// </summary>
    private HitInfoData GetHitInfoData()
    {
        HitInfoData hitInfo = new HitInfoData();
        hitInfo.attacker = this.mPlayer.gameObject;
        //值算，攻击，暴击
        float missRate = this.mCurrentWeaponMeta.missRate;
        //体力值降低,未中率上升50%
        if((int)VoManger.instance.playerVo.property.currentEnergy == 0)
        {
            missRate -= 0.5f;
        }
        if(UnityEngine.Random.Range(0.0f,1.0f) >= missRate)
        {
            //miss
            hitInfo.attackValue = 0;
            hitInfo.isCriticalHit = false;
        }
        else
        {
            hitInfo.attackValue = this.mCurrentWeaponMeta.attackValue;
            hitInfo.isCriticalHit = false;
            if(UnityEngine.Random.Range(0.0f,1.0f) <= this.mCurrentWeaponMeta.criticalRate)
            {
                Debug.Log("暴击了");
                hitInfo.attackValue = Mathf.FloorToInt(hitInfo.attackValue * 1.5f);
                hitInfo.isCriticalHit = true;
            }
        }
        return hitInfo;
    }
}
