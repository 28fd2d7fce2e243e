/*
 * Holds a zombie's meta, vo and current command, and binds the scene object to its saved state.
 * DoInitialize loads meta by metaID, copies the attack value and gets a vo, either from
 * ReCreateByVo, from the current building by a derived UID, or by creating a new one. A vo with no
 * blood destroys the object. Otherwise the blood bar is bound and position and scale come from the
 * vo. On the scene quit notification the transform is written back to the vo, and IsDead reads the
 * vo's blood.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.ObjectHolder
{
     public class ZombieObjectHolder :  ActorBTObjectHolderBasic,ISceneActiveCreateStuff
    {
        public bool isNotSerialize;//标记为不为需要序列化的
        public bool isPreRoomZombie;//是否为预设房间的zombie
        public bool isBoss;

        public string metaID;

        public GameObject AlertPerfab;
        public Transform alertPH;
        public GameObject ExplodPrefab;
        public GameObject DiedBodyChestPrefab;

        [HideInInspector] public MetaActorInfo meta;
        [HideInInspector] public ActorVo vo { get; private set; }

        public string uniqueMarker = "NONE";

        /// <summary>
        /// Yields null when the held command is not a zombie command.
        /// </summary>
        public Command.ZombieCommandArgBD CurrentCommand {
            get {
                return  actorCommand as Command.ZombieCommandArgBD;
            }
            set
            {
                actorCommand = value;
            }
        }
        
        public void ReCreateByVo(BuildingStuffVoBasic _vo)
        {
            // Must run before Initialize for TryToCreateVo to keep this vo; a non-ActorVo throws
            // InvalidCastException.
            vo = (ActorVo)_vo;
        }

        //初始化
        protected override void DoInitialize()
        {
            meta = MetaActorConfig.instance.GetActorInfo(metaID);
            metaActorProperty.attackValue = meta.attack;


            TryToCreateVo();

            if (vo.blood <= 0)
            {
                // Destroy is deferred, so the return stops the blood bar and listener setup for a
                // dead zombie.
                Destroy(gameObject);
                return;
            }

            bloodBar = followNode.transform.Find("BloodBar").GetComponent<ActorBloodBar>();
            bloodBar.Initialize(vo.blood, meta.blood);

            // Removed again in DoOnDestroy.
            CopyEngineFacade.NOTIFY.AddListener("notify::GameSceneQuit", OnReceiveGameSceneQuitNotify);




            // A newly created vo stores the current position and scale one, so a fresh zombie
            // keeps its position and has its scale set to one.
            transform.position = vo.posV3;
            transform.localScale = vo.localScaleV3;

        }



        void TryToCreateVo()
        {
            // Bosses skip lookup and creation and depend on ReCreateByVo.
            if (vo != null|| isBoss)
            {
                return;
            }
            
            //尝试创建VO
            string markerUID = this.CreateUID();
            // A vo saved under the same UID in the current building is reused with its blood and
            // position.
            vo = (ActorVo)VoManger.instance.mapVo.currentEnterBuildVo.GetStuffVoByUID<BuildingStuffVoBasic>(markerUID);
            if ( vo == null ) {
                vo = CreateNewVo(markerUID);
            }
        }

        protected virtual ActorVo CreateNewVo(string _uid)
        {
            ActorVo actorVo = new ActorVo();
            // A new vo starts with the meta's full blood.
            meta = MetaActorConfig.instance.GetActorInfo(metaID);
            actorVo.blood = meta.blood;
            actorVo.UID = _uid;
            actorVo.posV3 = transform.position;
            actorVo.localScaleV3 = Vector3.one;
            actorVo.prefabID = metaID;
            
            // Unserialized vos are not registered; pre-room zombies go to the passive list and all
            // others to the active list.
            if(isNotSerialize)
                return actorVo;
            if (isPreRoomZombie )
                VoManger.instance.mapVo.currentEnterBuildVo.AddPassiveCreateStuffVo( actorVo );
            else
                VoManger.instance.mapVo.currentEnterBuildVo.AddActiveCreateStuffVo( actorVo );
            return actorVo;
        }

        private string CreateUID()
        {
            SceneActiveCreateStuffBasic parentStuff = GetComponentInParent<SceneActiveCreateStuffBasic>();
            string markerUID;
            if ( parentStuff != null ) {
                // For a parent UID "B1" and marker "Z2" this gives "B1_Z2"; children of one parent
                // sharing a marker, including the default "NONE", resolve to the same vo.
                markerUID = parentStuff.GetUID() + "_" + uniqueMarker;
            }
            else
            {
                // Without a parent stuff the UID is a new short UID from CEUUID.
                markerUID =  CEUUID.instance.GetShortUID();
            }
            return markerUID;
        }

        private void OnReceiveGameSceneQuitNotify()
        {
            // Saves the live transform so the next DoInitialize restores it.
            vo.posV3 = transform.position;
            vo.localScaleV3 = transform.localScale;
        }

        protected override void DoOnDestroy()
        {
            CopyEngineFacade.NOTIFY.RemoveListener("notify::GameSceneQuit",OnReceiveGameSceneQuitNotify);
        }

        public override bool IsDead()
        {
            // Blood at or below 0 counts as dead.
            return vo.blood <= 0;
        }
    }
}
