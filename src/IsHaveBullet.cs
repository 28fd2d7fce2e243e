/*
 * Succeeds when the current weapon needs no bullets, or when the bag holds at least one item with
 * the weapon's bulletMetaID. It fails for a bullet weapon that has none.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class IsHaveBullet : BehaviorDesigner.Runtime.Tasks.Conditional
{
	private PlayerObjectHolder mObjectHolder;

	public IsHaveBullet()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<PlayerObjectHolder>();
	}

	override
	public TaskStatus OnUpdate()
	{
		var weaponMeta = mObjectHolder.CurrentCommand.weaponMeta;
		// 武器不需要子弹
		if (!weaponMeta.isShootBullet)
		{
			return TaskStatus.Success;			
		}
		
		// The count comes from the player vo's no-durability bag items matching that meta id.
		var hasThisBulletNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(weaponMeta.bulletMetaID);
		return hasThisBulletNum > 0 ? TaskStatus.Success : TaskStatus.Failure;
	}
}
