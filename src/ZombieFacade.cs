/*
 * Zombie root component that ties a zombie to its saved record in the current building. Zombies
 * spawned from config are set up through FirstTimeCreate, which makes a new record and registers
 * it as active stuff, or through ReCreateByVo, which restores a saved record. Zombies placed in a
 * room (isPreRoomZombie) set themselves up in Start: they look their record up by a UID built from
 * the parent's UID and uniqueMarker and create a passive record when none is found. Initialize
 * then destroys a zombie whose saved blood is gone, or builds its follow node, beaten and
 * behavior-tree handlers, varies its move speed and listens for scene quit.
 */
using System;
using Code.InGame.GamePlay.Actor.Brain.Common;
using Code.InGame.GamePlay.Actor.Common.Command;
using Code.InGame.GamePlay.Actor.Common.DataType;
using Code.InGame.GamePlay.Actor.Common.IF;
using Code.InGame.GamePlay.Actor.Meta;
using Code.InGame.GamePlay.Building.Common.Base;
using Code.InGame.GamePlay.Building.Common.DataType;
using Code.InGame.GamePlay.Building.Common.Vo;
using Code.InGame.GamePlay.ObjectPool.MetaConfig;
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using Code.InGame.GamePlay.UI.Component;
using Code.InGame.GamePlay.Common.DataType;
using CopyEngine;
using DG.Tweening;
using BehaviorDesigner.Runtime;
using UnityEngine;

//僵尸
public class ZombieFacade : MonoBehaviour, IAttackableObject, ISceneActiveCreateStuff
{

    [Tooltip("是否手动添加到场景中的,如果为False则是由配置Random生成的")]
    public bool isPreRoomZombie = false;
    public string prefabID; //预制体ID
    public string metaID; //元数据ID
    //=== 攻击相关
    public GameObject HitBloodFXPrefab;
    public Transform hitBloodPlayPosPH;
    public GameObject HitNumFXPrefab;
    public Transform hitNumPlayPosPH;
    public GameObject FollowNodePrefab;
    [HideInInspector]
    public GameObject followNode;
    public GameObject AlertPerfab; //发现目标的动画
    public Transform alertRoot;
    public GameObject ExplodPrefab; //爆炸动画
    [Tooltip("子ID,isPreRoomZombie=true时候才有意义,用于生成UID")]
    public string uniqueMarker = "NONE";
    private ActorBeatenHandlerBasicOld mBeatenHandler; //外挂的挨打处理类
    private ZombieBDHandler mBDHandler; //外挂的BD通讯类

    //========= 实现  接口  于   ISceneActiveCreateStuff
    [HideInInspector]
    public ActorVo vo;
    [HideInInspector]
    public MetaActorInfo meta;

    public void FirstTimeCreate()
    {
        // Room-placed zombies are skipped here because Start sets them up.
        if (!isPreRoomZombie)
        {
            this.meta = MetaActorConfig.instance.GetActorInfo(metaID);
            this.vo = new ActorVo();
            this.vo.blood = this.meta.blood;
            // A config-spawned zombie gets a new short UID each time it is first created.
            this.vo.UID = CEUUID.instance.GetShortUID();
            this.vo.posV3 = this.transform.position;
            this.vo.prefabID = prefabID;
            VoManger.instance.mapVo.currentEnterBuildVo.AddActiveCreateStuffVo(this.vo);
            this.Initialize(true);
        }
    }

    public void ReCreateByVo(BuildingStuffVoBasic _vo)
    {
        this.meta = MetaActorConfig.instance.GetActorInfo(metaID);
        // The saved record is used as is, so the health, position and UID it holds are kept.
        this.vo = _vo as ActorVo;
        this.Initialize(false);
    }

    //========================================= 

    private GameObject _target;

    private void Start()
    {
        if (isPreRoomZombie)
        {
            SceneActiveCreateStuffBasic parent = this.transform.GetComponentInParent<SceneActiveCreateStuffBasic>();
            // With a parent, the UID is the parent's UID, "_" and uniqueMarker: parent "P1" with
            // marker "A" gives "P1_A", which is the same on every visit; without one, a newly
            // generated short UID is used instead.
            string detailUID = null;
            if (parent != null)
            {
                detailUID = parent.GetUID() + "_" + this.uniqueMarker;
            }
            else
            {
                detailUID = CEUUID.instance.GetShortUID();
            }

            // The direct cast expects any record stored under this UID to be an ActorVo.
            this.vo = (ActorVo)VoManger.instance.mapVo.currentEnterBuildVo.GetStuffVoByUID<BuildingStuffVoBasic>(detailUID);
            if (this.vo != null)
            {
                //说明这个对象和此类型的对象已经重新创建过了
                this.meta = MetaActorConfig.instance.GetActorInfo(metaID);
                this.Initialize(false);
            }
            else
            {
                //没有找到进入过此房间的能力
                this.vo = new ActorVo();
                this.meta = MetaActorConfig.instance.GetActorInfo(metaID);
                this.vo.blood = this.meta.blood;
                this.vo.UID = detailUID;
                this.vo.posV3 = this.transform.position;
                this.vo.prefabID = prefabID;
                // Room-placed zombies are registered as passive stuff, while FirstTimeCreate
                // registers config-spawned ones as active.
                VoManger.instance.mapVo.currentEnterBuildVo.AddPassiveCreateStuffVo(this.vo);
                this.Initialize(true);
            }
        }
    }



    private void Initialize(bool _isFirstCeate)
    {
        // A record whose blood is zero or below is destroyed instead of being set up; a saved
        // record can arrive here with no blood left.
        if (this.vo.blood <= 0)
        {
            //说明之前已经创建并且记忆过了,但是没有击杀
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            this.followNode = GameObject.Instantiate(this.FollowNodePrefab);
            ActorFollowNode node = this.followNode.GetComponent<ActorFollowNode>();
            node.target = this.transform;
            this.mBeatenHandler = new ZombieBeatenHandlerOld();
            // The beaten handler gets the hit blood and number prefabs and the points where they
            // play.
            this.mBeatenHandler.Initialize(this.gameObject, this.HitBloodFXPrefab, this.HitNumFXPrefab, this.hitBloodPlayPosPH, this.hitNumPlayPosPH);
            this.mBDHandler = new ZombieBDHandler();
            this.mBDHandler.Initialize(this);
            BehaviorTree tree = this.GetComponent<BehaviorTree>();
            SharedActorAttributeData vo = (SharedActorAttributeData)tree.GetVariable("vo");
            // Each zombie's speed is changed by up to 0.2 either way, so 1.5 becomes a value from
            // 1.3 to 1.7; the change is made on the tree's shared "vo" data.
            vo.Value.moveSpeedX += UnityEngine.Random.Range(-0.2f,0.2f);
            // The quit listener is added only on the live path; RemoveListener in OnDestroy runs
            // either way.
            CopyEngineFacade.NOTIFY.AddListener("notify::GameSceneQuit", this.OnReceiveGameSceneQuitNotify);
        }
    }

    private void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::GameSceneQuit", this.OnReceiveGameSceneQuitNotify);
        // The follow node is a separate scene object, so it is destroyed here together with the
        // zombie.
        GameObject.Destroy(this.followNode);
    }

    //=============== IF
    public void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        this.mBeatenHandler.OnReceiveHitInfo(_hitInfo);
    }

    public bool IsDead()
    {
        // Always reports alive; zombie death is handled by destroying the object instead.
        return false;
    }

    //============= 
    public GameObject target { get { return this._target; } }

    private void OnReceiveGameSceneQuitNotify()
    {
        // Stores the zombie's last position in its record when the game scene quits.
        this.vo.posV3 = this.transform.position;
    }
    //==========================
}
