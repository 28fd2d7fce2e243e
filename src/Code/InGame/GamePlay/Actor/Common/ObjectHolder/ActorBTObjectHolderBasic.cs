/*
 * Base component for behaviour-tree actors that holds their prefabs, placeholders and current
 * command. Initialize runs once: it spawns a follow node that tracks this transform, caches the
 * Rigidbody2D and BehaviorTree and then calls DoInitialize for subclasses. Hits arrive through
 * OnReceiveHitInfo and are passed to the tree as an event. While IsMoveActorBySpeed is set,
 * FixedUpdate drives horizontal velocity. OnDestroy removes the follow node and then calls
 * DoOnDestroy.
 */
using Code.InGame.GamePlay.Actor.Common.Command;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.ObjectHolder
{
    /// <summary>
    /// 存储角色身上的数据
    /// </summary>
    public class ActorBTObjectHolderBasic: MonoBehaviour,IAttackableObject
    {
        public MetaActorProperty metaActorProperty;
        public GameObject HitBloodFXPrefab;
        public Transform hitBloodPlayPosPH;
        public GameObject HitNumFXPrefab;
        public Transform hitNumPlayPosPH;
        public GameObject FollowNodePrefab;
        [HideInInspector] public GameObject followNode;
        [HideInInspector] public ActorBloodBar bloodBar;


        //当前执行的指令
        public ActorCommandArgBasic actorCommand;

        //是否已经执行过初始化逻辑
        private bool mIsAlreadyInit;

        private Rigidbody2D mRigidbody2D;
        private BehaviorDesigner.Runtime.BehaviorTree mBT;

        [HideInInspector] public bool IsMoveActorBySpeed; //是否根据角色actor速度进行移动


        public void Initialize()
        {
            if (mIsAlreadyInit)
            {
                // Repeated calls return here, so the follow node is created only once.
                return;
            }
            mIsAlreadyInit = true;

            //创建头顶的跟随节点
            followNode = GameObject.Instantiate(FollowNodePrefab);
            ActorFollowNode actorFollowNode = followNode.GetComponent<ActorFollowNode>();
            actorFollowNode.target = transform;
            

            mRigidbody2D = GetComponent<Rigidbody2D>();
            mBT = GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
            
            // Runs last so subclasses can look up children such as BloodBar under followNode.
            DoInitialize();
        }

        protected virtual void DoInitialize()
        {
            
        }

        public void OnDestroy()
        {
            GameObject.Destroy(followNode);
            DoOnDestroy();
        }

        protected virtual void DoOnDestroy()
        {

        }

        public void OnReceiveHitInfo(HitInfoData _hitInfo)
        {
            // Hit info is not applied here; it becomes a RECEIVE_HIT_INFO event on the behaviour
            // tree for whatever listens to that name.
            mBT.SendEvent(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(),_hitInfo);
        }

        public GameObject target
        {
            get
            {
                return gameObject;
            }
        }

        public virtual bool IsDead()
        {
            // Base actors are never dead; ZombieObjectHolder derives it from blood.
            return false;
        }

        private void FixedUpdate()
        {
            if(!IsMoveActorBySpeed )
                return;

            Vector2 dirV2 = BDUtils.GetCurrentFaceDirV2(transform, metaActorProperty.originalFaceTo);
            // Only the x velocity follows facing times moveSpeed; y velocity is set to 0 on every
            // physics step while this is active.
            mRigidbody2D.velocity = new Vector2(dirV2.x * metaActorProperty.moveSpeed, 0);
        }
    }

}
