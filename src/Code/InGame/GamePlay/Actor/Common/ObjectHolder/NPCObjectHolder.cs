/*
 * Adds weapon handling, a faction tag and an interaction popup to the zombie holder for NPCs.
 * DoInitialize equips the weapon and copies its attack range, runs the zombie setup that loads or
 * creates the vo, and only for a living NPC sets the tag and wires the NpcBar popup. CreateNewVo
 * makes an NPCActorVo with a trade list. A vo change notification re-evaluates the tag.
 */
using Code.Data.Vo.Building.Stuff;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.ObjectHolder
{
	public class NPCObjectHolder :ZombieObjectHolder, IInteractiveable {
		//拿着的武器
		public MetaWeaponInfo weaponMeta;

		//子弹发射出口
		[HideInInspector] public Transform bulletOutPH;
		//枪口冒烟
		[HideInInspector] public Transform sparkPH;
		//弹壳生成出口
		[HideInInspector] public Transform shellPH;

		private NPCInteractiveBar mInteractiveBar;

		protected override void DoInitialize()
		{
			//拿武器
			GameObject go = Instantiate(weaponMeta.WeaponPrefab);
			// The weapon goes under the child named "weapon", at zero local position.
			go.transform.parent = transform.Find("weapon");
			go.transform.localPosition = Vector3.zero;
			//如果存在发射子弹逻辑
			if ( weaponMeta.isShootBullet ) {
				// Only bullet weapons get these placeholders; otherwise they stay null.
				bulletOutPH = go.transform.Find( "bulletOutPH" );
				sparkPH = go.transform.Find( "sparkPH" );
				shellPH = go.transform.Find( "shellPH" );
			}
			//设置攻击范围
			metaActorProperty.attackRange = weaponMeta.attackRange;
			
			// The zombie setup may destroy a dead NPC, and Destroy is deferred, so the IsDead
			// check below skips wiring for it.
			base.DoInitialize();
			
			
			if (!IsDead())
			{
				RefreshNPCInfluence();
				mInteractiveBar = followNode.transform.Find("NpcBar").GetComponent<NPCInteractiveBar>();
				mInteractiveBar.Initialize(vo as NPCActorVo);
				// Removed in DoOnDestroy, which also runs the zombie removal through base.
				CopyEngineFacade.NOTIFY.AddListener("notfy::OnNpcActorVoChange",RefreshNPCInfluence);
			}
		}

		protected override void DoOnDestroy()
		{
			CopyEngineFacade.NOTIFY.RemoveListener("notfy::OnNpcActorVoChange",RefreshNPCInfluence);
			base.DoOnDestroy();
		}

		/// <summary>
		/// Mirrors the zombie version but creates an NPCActorVo with npcMetaID and its trade list
		/// filled.
		/// </summary>
		protected override ActorVo CreateNewVo(string _uid)
		{
			NPCActorVo actorVo = new NPCActorVo();
			meta = MetaActorConfig.instance.GetActorInfo(metaID);
			actorVo.blood = meta.blood;
			actorVo.UID = _uid;
			actorVo.posV3 = transform.position;
			actorVo.localScaleV3 = Vector3.one;
			actorVo.prefabID = metaID;
			actorVo.npcMetaID = metaID;
			actorVo.InitNpcTradeList();
            
			// Unserialized NPCs keep their vo without registering it in the building.
			if(isNotSerialize)
				return actorVo;
			if (isPreRoomZombie )
				VoManger.instance.mapVo.currentEnterBuildVo.AddPassiveCreateStuffVo( actorVo);
			else
				VoManger.instance.mapVo.currentEnterBuildVo.AddActiveCreateStuffVo( actorVo);
            return actorVo;
		}
		
		private void RefreshNPCInfluence()
		{
			NPCActorVo actorVo = vo as NPCActorVo;
			// For example, with npcDeadNum at 1 and isAttackPlayer false the tag is GoodGuy; a
			// second NPC death or an attack on the player makes it BadGuy.
			if (VoManger.instance.gameVo.npcDeadNum >= 2 || actorVo.isAttackPlayer)
			{
				gameObject.tag = "BadGuy";
			}
			else
			{
				gameObject.tag = "GoodGuy";
			}
		}

		#region IInteractiveable
		public void Interactive(GameObject _user)
		{
                // The user is ignored; any interaction opens the bar.
                mInteractiveBar.Show();
		}

		public float InteractiveRange {
			get
			{
				return 1.5f;
			}
		}

		public bool IsPlayUseInteractiveItemAnimation
		{
			get
			{
				return  false;
			}
		}

		#endregion
	}
}
