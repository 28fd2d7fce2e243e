/*
 * Serializable per-actor tuning values, each shown with a tooltip in the Unity inspector;
 * GetRangeByType turns a RANGE_TYPE into one of the five distance fields so callers can choose a
 * range by value instead of naming a field.
 */
using UnityEngine;

[System.Serializable]
public class ActorAttributeData {
	[Tooltip("视线范围")]
	public float viewRange;
	[Tooltip("追击的视野范围")]
	public float chaseRange;
	[Tooltip("攻击范围")]
	public float attackRange;
	[Tooltip("当前的血量")]
	public int currentBlood;
	[Tooltip("移动的速度")]
	public float moveSpeedX;
	[Tooltip("离移动目标点多远即可停止")]
	public float closeRange;
	[Tooltip("美术素材中角色的朝向")]
	public GlobalConfig.DIRECTION_2D originalFaceTo;
	[Tooltip("攻击CoolDown")]
	public float attackCoolDown;
	[Tooltip("检测是否碰撞的区域")]
	public float hitPhysicTestRange;
	[Tooltip("子弹数,-1表示无限子弹")]
	public int bulletNum;
	
	public ActorAttributeData() {
	
	}

	public float GetRangeByType(RANGE_TYPE _type) {
		switch (_type) {
			case RANGE_TYPE.ATTACK_RANGE:
				return this.attackRange;
			case RANGE_TYPE.CHEASE_RANGE:
				return this.chaseRange;
			case RANGE_TYPE.VIEW_RANGE:
				return this.viewRange;
			case RANGE_TYPE.CLOSE_TO_RANGE:
				return this.closeRange;
			case RANGE_TYPE.HIT_PHYISC_TETS_RANGE:
				return this.hitPhysicTestRange;
		}
		// Reached only for a value outside the five enum members, such as a cast integer; it logs
		// and returns 0 rather than throwing.
		Debug.LogError(
			"unknow range type: " + _type
		);
		return 0;
	}

	public enum RANGE_TYPE {
		ATTACK_RANGE,

		VIEW_RANGE,

		CHEASE_RANGE,

		CLOSE_TO_RANGE,

		HIT_PHYISC_TETS_RANGE,

	}

}
