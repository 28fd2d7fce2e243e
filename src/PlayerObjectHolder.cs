/*
 * Player actor holder: Awake publishes the player object in the static self, and OnDestroy clears
 * it. DoInitialize finds the throw, weapon and bullet icon placeholders and binds the follow
 * node's blood bar to the player vo's current and max blood.
 */
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

public class PlayerObjectHolder : ActorBTObjectHolderBasic {
	public static GameObject self;

	//枪身绑点
	[HideInInspector] public Transform weaponRigTrans;
	[HideInInspector] public Transform gunPointPH;

	//弹壳预设
	[HideInInspector] public Transform shellPH;
	//弹壳黑线UI
	[HideInInspector] public Transform bulletIconPH;
	[HideInInspector] public Transform throwPH;

	void Awake() {
		self = gameObject;
	}

	public PlayerCommandArgBD CurrentCommand {
		get {
			return  actorCommand as PlayerCommandArgBD;
		}

		set {
			actorCommand = value;
		}
	}
	//初始化
	protected override void DoInitialize()
	{
		throwPH = transform.Find("ThrowPH");
		weaponRigTrans = transform.Find( "Skeleton/weapon" );
		bulletIconPH = followNode.transform.Find( "BulletIconPH" );
		PlayerProperty property = VoManger.instance.playerVo.property;

		bloodBar = followNode.transform.Find("BloodBar").GetComponent<ActorBloodBar>();
		// The casts truncate, so a current blood of 75.6 shows as 75.
		bloodBar.Initialize((int)property.currentBlood,(int)property.maxBlood);

	}

	//当被移除掉场景的时候
	void OnDestroy()
	{
		// Keeps self from pointing at a destroyed player.
		self = null;
	}
}
