/*
 * Player root component. On Start it binds the shared player property data, spawns a follow node
 * that tracks this transform, creates the interaction, behavior-tree, effect and beaten handlers,
 * and then equips the selected weapon. Hits from other objects go to the beaten handler, weapon
 * changes go to the behavior-tree handler, and search animation events go to the interaction
 * handler. OnDestroy disposes the interaction and effect handlers so their listeners are removed.
 */
using UnityEngine;
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.Actor.Common.IF;
using Code.InGame.GamePlay.Common.DataType;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using DG.Tweening;
using Code.InGame.GamePlay.ObjectPool.MetaConfig;
using BehaviorDesigner.Runtime;
using Code.InGame.GamePlay.Actor.Common.DataType;

public class PlayerFacade : MonoBehaviour, IAttackableObject
{
    //===================================================================================
    public GameObject HitBloodFXPrefab;
    public Transform hitBloodPlayPosPH;
    public GameObject HitNumFXPrefab;
    public Transform hitNumPlayPosPH;
    public GameObject FollowNodePrefab;
    //===================================================================================

    //===================================================================================
    [HideInInspector]
    public PlayerProperty vo; //属性模型,不核心数据
    /// <summary>
    /// The follow node is a separate scene object that tracks this transform through
    /// ActorFollowNode, and the beaten handler finds the blood bar under it.
    /// </summary>
    [HideInInspector]
    public GameObject followNode; //用于加载一系列组件的节点
    private PlayerBDHanlder mBDHander; //挂载的BD代理器,处理BD相关事件
    private ActorBeatenHandlerBasicOld mBeatenHandler; //挂载的挨打处理器
    private PlayerInteractiveHandler mInteractive; //处理交互请求
    private PlayerEffectHandler mEffectHandler; //处理特效相关的流程

    //===================================================================================
    private GameObject _target;

    //===================================================================================
    //外部接口
    public void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        // Needs Start to have run, because the beaten handler is created there.
        this.mBeatenHandler.OnReceiveHitInfo(_hitInfo);
    }

    public bool IsDead()
    {
        // Always reports alive; player death is signalled by the beaten handler's notification
        // instead.
        return false;
    }

    public GameObject target { get { return this._target; } }
    //===================================================================================
    //初始函数

    //======================================================================================
    private void Start()
    {
        // Holds the same property object as the player data manager, so changes made there show
        // here.
        this.vo = VoManger.instance.playerVo.property;
        this.followNode = GameObject.Instantiate(this.FollowNodePrefab);
        ActorFollowNode node = this.followNode.GetComponent<ActorFollowNode>();
        node.target = this.transform;
        this.mInteractive = new PlayerInteractiveHandler();
        this.mInteractive.Initialize(this);
        this.mBDHander = new PlayerBDHanlder();
        this.mBDHander.Initialize(this);
        this.mEffectHandler = new PlayerEffectHandler();
        // Subscribes to property changes right away, using the current values as the baseline.
        this.mEffectHandler.Initialize(this);
        this.mBeatenHandler = new PlayerBeatenHandlerOld();
        // The beaten handler gets the hit blood and number prefabs and the points where they play.
        this.mBeatenHandler.Initialize(this.gameObject, this.HitBloodFXPrefab, this.HitNumFXPrefab, this.hitBloodPlayPosPH, this.hitNumPlayPosPH);
        // The weapon is equipped last, once every handler exists; ChangeWeapon below forwards to
        // mBDHander, which must already be initialized.
        this.mInteractive.ChangeWeapon(VoManger.instance.playerVo.selectWeaponIndex);
    }

    private void OnDestroy()
    {
        this.mInteractive.Dispose();
        this.mEffectHandler.Dispose();
    }
    //====================================================================================
    // 内部函数
    public void ChangeWeapon(MetaWeaponInfo _weaponMeta, GameObject _weaponGo)
    {
        this.mBDHander.SetWeaponMeta(_weaponMeta, _weaponGo);
    }
    //==============================================================================
    //=============================== 动画事件
    public void OnReceiveSearchAnimationEvent(int _isStartAnimation)
    {
        this.mInteractive.OnReceiveSearchAnimationEvent(_isStartAnimation);
    }
}
