/*
 * Turns player input into commands for the player's behavior tree and keeps the equipped weapon in
 * sync. Initialize caches the player's transforms, Animator and shared tree variables, then
 * subscribes to screen taps and game notifications. Each handler builds an ActorCommand and passes
 * it to PushNewCommand, which rewrites the shared command stack and sets the
 * newCommandArriveTrigger flag. A weapon change also updates the shared attribute data, the weapon
 * model, the Animator weaponType and the bullet icon.
 */
using BehaviorDesigner.Runtime;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class PlayerInteractiveHandler
{
    private GameObject mCurrentWeaponGo;
    /// <summary>
    /// Compared by reference in ChangeWeapon to skip re-equipping the meta that is already
    /// equipped.
    /// </summary>
    private MetaWeaponInfo mCurrentWeaponMeta;

    private PlayerFacade mPlayer;
    private Animator mPlayerAnimator;
    private PlayerVo mPlayerVo;
    private GameObject mSearchAnimation;
    private SharedActorCommandStack mSharedCommandStack;

    private SharedActorCommand mSharedCurrentCommand;
    private SharedBool mSharedNewCommandArriveTrigger;
    private ActorAttributeData mBDShareVo;

    private Transform mWeaponRigTrans;
    private Transform mBulletIconPH;
    private GameObject mBulletIconGo;

    public void Initialize(PlayerFacade _player)
    {
        mPlayer = _player;
        mWeaponRigTrans = _player.transform.Find("weapon_rig");
        mBulletIconPH = _player.followNode.transform.Find("BulletIconPH");
        mPlayerAnimator = _player.GetComponent<Animator>();
        mSearchAnimation = _player.transform.Find("searchsmoke").gameObject;

        var bt = _player.GetComponent<BehaviorTree>();
        // These names must match variables defined on the tree; an as cast yields null when a name
        // is missing or has another type.
        mSharedCommandStack = bt.GetVariable("commandStack") as SharedActorCommandStack;
        mSharedCurrentCommand = bt.GetVariable("currentCommand") as SharedActorCommand;
        mSharedNewCommandArriveTrigger = bt.GetVariable("newCommandArriveTrigger") as SharedBool;
        // ChangeWeapon later writes weapon stats into this shared data object.
        mBDShareVo = (bt.GetVariable("vo") as SharedActorAttributeData).Value;

        mPlayerVo = VoManger.instance.playerVo;
        EasyTouch.On_TouchUp += OnClickOnScreen;
        CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::GameTapOnEnemey", OnTapEnemey);
        CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::GameTapOnExploreItem", OnTapExploreItem);
        CopyEngineFacade.NOTIFY.AddListener<int>("notify::GameTapUIItemIcon", OnTapUIItemIcon);
        CopyEngineFacade.NOTIFY.AddListener<int>("notify::GameTapUIWeaponIcon", OnTapUIWeaponIcon);
        CopyEngineFacade.NOTIFY.AddListener("notify::UseWeaponChange", OnReceveUseWeaponChange);
        CopyEngineFacade.NOTIFY.AddListener("notify::InGameNotifyPlayerDied", OnReceivePlayerDiedNotify);
    }

    /// <summary>
    /// Each removal mirrors an AddListener in Initialize with the same key, type and handler, so a
    /// listener added there must also be removed here.
    /// </summary>
    public void Dispose()
    {
        EasyTouch.On_TouchUp -= OnClickOnScreen;
        CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::GameTapOnEnemey", OnTapEnemey);
        CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::GameTapOnExploreItem", OnTapExploreItem);
        CopyEngineFacade.NOTIFY.RemoveListener<int>("notify::GameTapUIItemIcon", OnTapUIItemIcon);
        CopyEngineFacade.NOTIFY.RemoveListener<int>("notify::GameTapUIWeaponIcon", OnTapUIWeaponIcon);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::UseWeaponChange", OnReceveUseWeaponChange);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::InGameNotifyPlayerDied", OnReceivePlayerDiedNotify);
    }

    public void OnReceiveSearchAnimationEvent(int _isStartAnimation)
    {
        Debug.Log("OnReceiveSearchAnimationEvent _isStartAnimation: " + _isStartAnimation);
        // Only 1 shows the search smoke; any other value hides it.
        mSearchAnimation.SetActive(_isStartAnimation == 1);
    }

    /// <summary>
    /// Equips the weapon in slot _iconIndex, or the hand meta for -1. An empty slot falls back to
    /// the hand meta and stores index -1. Choosing the meta that is already equipped returns before
    /// anything changes, including the command push.
    /// </summary>
    public void ChangeWeapon(int _iconIndex)
    {
        var meta = GetWeaponMetaByIndex(_iconIndex);
        if (meta == null)
        {
            mPlayerVo.selectWeaponIndex = -1;
            mCurrentWeaponMeta = GetWeaponMetaByIndex(-1);
        }
        else
        {
            if (mCurrentWeaponMeta == meta)
            {
                // 跟之前的item是同一个，不进行操作
                return;
            }

            else
            {
                mPlayerVo.selectWeaponIndex = _iconIndex;
                mCurrentWeaponMeta = meta;
            }
        }

        //Weapon的一些基本属性更改到BD节点
        mBDShareVo.attackRange = mCurrentWeaponMeta.attackRange;
        mBDShareVo.attackCoolDown = mCurrentWeaponMeta.coolDown;
        if (mCurrentWeaponMeta.isShootBullet)
        {
            // The bullet count is read from the bag by bulletMetaID, and -1 marks a weapon that
            // fires no bullets.
            mBDShareVo.bulletNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(mCurrentWeaponMeta.bulletMetaID);
        }
        else
        {
            mBDShareVo.bulletNum = -1;
        }

        // 替换掉现有的weapon


        if (mCurrentWeaponGo != null)
        {
            mCurrentWeaponGo.SetActive(false);
            mCurrentWeaponGo = null;
        }

        if (mCurrentWeaponMeta.weaponType != MetaWeaponInfo.WEAPON_TYPE.NONE) // 如果是徒手 就不换了
        {
            mCurrentWeaponGo = GeneralUtils.CECloneFromPool(mCurrentWeaponMeta.WeaponPrefab);
            mCurrentWeaponGo.transform.parent = mWeaponRigTrans;
            GeneralUtils.CEReset(mCurrentWeaponGo);
        }

        // 改动画idel
        mPlayerAnimator.SetInteger("weaponType", (int) mCurrentWeaponMeta.weaponType);

        // 替换子弹、弹头UI

        if (mBulletIconGo != null)
        {
            mBulletIconGo.SetActive(false);
            mBulletIconGo = null;
        }

        if (mCurrentWeaponMeta.isShootBullet)
        {
            mBulletIconGo = GeneralUtils.CECloneFromPool(mCurrentWeaponMeta.BulletIconPrefab);
            mBulletIconGo.transform.SetParent(mBulletIconPH);
            mBulletIconGo.transform.localPosition = Vector3.zero;
            var icon = mBulletIconGo.GetComponent<GunBulletIconCp>();
            icon.Initialize(mCurrentWeaponMeta);
        }

        // This call comes after the model is spawned, so the player gets the new GameObject, or
        // null for the hand weapon type.
        mPlayer.ChangeWeapon(mCurrentWeaponMeta, mCurrentWeaponGo); // 主要是改脚本里的数据们的

        // 发送一个换武器命令
        var com = new ActorCommand();
        com.type = ActorCommand.TYPE.CHANGE_WEAPON;
        // Passing true keeps the running command on the stack beneath the weapon change.
        PushNewCommand(com, true);
    }

    /// <summary>
    /// Replaces the whole stack. It is cleared, the running command is pushed first when caching is
    /// requested and one exists, and the new command is pushed last. Example: while moving, a
    /// weapon change leaves MOVE then CHANGE_WEAPON, while a floor tap leaves only the new MOVE.
    /// </summary>
    private void PushNewCommand(ActorCommand _newCommand, bool _isCaheRuningCommand)
    {
        mSharedCommandStack.Value.Clear();
        if (_isCaheRuningCommand && mSharedCurrentCommand.Value != null)
        {
            mSharedCommandStack.Value.Push(mSharedCurrentCommand.Value);
        }

        mSharedCommandStack.Value.Push(_newCommand);
        mSharedNewCommandArriveTrigger.Value = true;
    }

    /// <summary>
    /// -1 loads the hand meta. Any other index reads weaponList and returns null for an empty slot;
    /// metas are loaded by path, so metaID 12 loads Meta/Weapon/12.
    /// </summary>
    private MetaWeaponInfo GetWeaponMetaByIndex(int _index)
    {
        if (_index == -1)
        {
            // 徒手
            return CopyEngineFacade.RES.GetRes<MetaWeaponInfo>("Meta/Weapon/MetaWeaponHand");
        }
        else
        {
            var item = mPlayerVo.weaponList[_index];
            if (item != null)
            {
                return CopyEngineFacade.RES.GetRes<MetaWeaponInfo>("Meta/Weapon/" + item.metaID);
            }
            else
            {
                return null;
            }
        }
    }


    private void OnClickOnScreen(Gesture gesture)
    {
        // Touches that hit an object are ignored here. A tap on empty space becomes a MOVE to the
        // touch point at depth 0, broadcast first as notify::GameTapOnFloor.
        if (gesture.pickedObject == null)
        {
            var com = new ActorCommand();
            com.type = ActorCommand.TYPE.MOVE;
            var touchPos = gesture.GetTouchToWorldPoint(0.0f);
            com.aimPosV2 = new Vector2(touchPos.x, touchPos.y);
            CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapOnFloor", com.aimPosV2);
            PushNewCommand(com, false);
        }
    }

    /// <summary>
    /// Tapping an enemy drops every pending command in favour of a MOVE_ATTACK on it.
    /// </summary>
    private void OnTapEnemey(GameObject _target)
    {
        var com = new ActorCommand();
        com.aimTarget = _target;
        com.type = ActorCommand.TYPE.MOVE_ATTACK;
        PushNewCommand(com, false);
    }

    private void OnTapExploreItem(GameObject _target)
    {
        if (_target != null)
        {
            var interactiveItem = _target.GetComponent<IInteractiveable>();
            var com = new ActorCommand();
            com.type = ActorCommand.TYPE.MOVE_EXPLORE;
            // The range and animation choice are copied from the tapped item's IInteractiveable at
            // tap time.
            com.localRangeVariable = interactiveItem.InteractiveRange;
            com.isPlayUseInteractiveItemAnimation = interactiveItem.IsPlayUseInteractiveItemAnimation;
            com.aimTarget = _target;
            PushNewCommand(com, false);
        }
    }

    private void OnTapUIItemIcon(int _index)
    {
        var itemVo = mPlayerVo.useableItemList[_index];
        // Only THROWABLE and FOOD items act; other types and empty slots do nothing.
        if (itemVo != null)
        {
            if (itemVo.meta.type == MetaItem.ITEM_TYPE.THROWABLE)
            {
                ThrowItem(itemVo);
            }
            else if (itemVo.meta.type == MetaItem.ITEM_TYPE.FOOD)
            {
                EatItem(itemVo);
            }
        }
    }

    private void ThrowItem(ItemVo _vo)
    {
        // The item is used up before the command is pushed, and the running command is cached
        // beneath the new one.
        PlayerVoHanlder.UseItem(_vo, 1);
        var com = new ActorCommand();
        com.type = ActorCommand.TYPE.THROW_ITEM;
        // The aim target is the item's prefab loaded from Prefab/Item/ plus metaID, not a scene
        // object.
        com.aimTarget = CopyEngineFacade.RES.GetRes<GameObject>("Prefab/Item/" + _vo.metaID);
        PushNewCommand(com, true);
    }

    private void EatItem(ItemVo _vo)
    {
        // As with throwing, one unit is consumed here and the running command stays beneath
        // USE_ITEM.
        PlayerVoHanlder.UseItem(_vo, 1);
        var com = new ActorCommand();
        com.type = ActorCommand.TYPE.USE_ITEM;
        com.aimTarget = null;
        PushNewCommand(com, true);
    }

    private void OnTapUIWeaponIcon(int _index)
    {
        ChangeWeapon(_index);
    }

    private void OnReceveUseWeaponChange()
    {
        // Re-applies the stored index: the same meta returns early, and a slot that has become
        // empty falls back to the hand meta.
        ChangeWeapon(mPlayerVo.selectWeaponIndex);
    }

    private void OnReceivePlayerDiedNotify()
    {
        // Destroying the player does not remove these listeners; Dispose still has to be called.
        Object.Destroy(mPlayer.gameObject);
    }
}
