/*
 * Describes a player command: its type, the kind of target and whether a move target is a
 * transform or a position, plus the fields each kind uses. TargetPosV3 and IsHaveCommandTarget
 * both switch on targetKind to read the matching fields.
 */
using Code.InGame.GamePlay.Actor.Common.Command;
using UnityEngine;

public class PlayerCommandArgBD:ActorCommandArgBasic {
	//指令类型
	public enum COMMAND_TYPE {
		NONE,
		IDEL,
		PLAY_BEATEN_EFFECT,
		THROW_ITEM,
		USE_ITEM,
		CHANGE_WEAPON,
		ATTACK,
		EXPLORE,
		MOVE,
		BEATEN,
	}
	//指令目标类型
	public enum TARGET_KIND {
		ATTACK,
		EXPLORE,
		MOVE,
	}
	//目标类型
	public enum TARGET_TYPE {
		TRANSFROM,
		POS
	}
	//指令类型
	public COMMAND_TYPE commandType;
	//指令目标类型
	public TARGET_KIND targetKind;
	//目标类型
	public TARGET_TYPE targetType;

	//武器属性配置
	public MetaWeaponInfo weaponMeta;
	//怎么的距离进行停止
	public float stopDistance;

	//攻击目标信息
	public GameObject currentAttackTarget;
	//探索目标信息
	public IInteractiveable searchItem;
	public GameObject searchItemGo;
	//使用或者丢弃的物体预制体
	public GameObject ThrowOrEatItemPrefab;
	//使用或者丢弃的物体vo
	public ItemVo throwOrEatItemVo;
	//移动目标信息
	public Transform moveAimTarget;
	public Vector3 moveAimPosV3;

	//指令的目标位置
	public override Vector3 TargetPosV3 {
		get {
			switch ( targetKind ) {
				case TARGET_KIND.MOVE:
				// POS uses the stored position; otherwise moveAimTarget must be set.
				return targetType == TARGET_TYPE.POS ? moveAimPosV3 : moveAimTarget.transform.position;

				case TARGET_KIND.ATTACK:
				return currentAttackTarget.transform.position;

				case TARGET_KIND.EXPLORE:
				// Explore commands take their position from moveAimTarget, so it must be set for
				// them.
				return moveAimTarget.transform.position;

				default:
				return Vector3.zero;
			}
		}
	}

    //是否存在指令目标
    public override bool IsHaveCommandTarget {
		get {
			switch ( targetKind ) {
				case TARGET_KIND.MOVE:
				// A POS move always has a target; a transform move needs moveAimTarget to exist.
				return ( targetType == TARGET_TYPE.POS || moveAimTarget != null );
				
				case TARGET_KIND.ATTACK:
				if ( currentAttackTarget == null ) {
					return false;
				}
				IAttackableObject attackableObject = currentAttackTarget.GetComponent<IAttackableObject>();
				// An attack target counts only while its IAttackableObject reports it alive.
				return !attackableObject.IsDead();

				case TARGET_KIND.EXPLORE:
				// Explore checks searchItem, not searchItemGo.
				return ( searchItem != null );
				
				default:
				return false;
			}
		}
	}
}
