/*
 * Plain data holder for one actor command: its TYPE plus an optional target object, target
 * position and range value.
 */
using UnityEngine;

public class ActorCommand {

	public enum TYPE {
		NONE,

		IDEL,

		PLAY_BEATEN_EFFECT,
		THROW_ITEM,
		USE_ITEM,
		CHANGE_WEAPON,

		MOVE_ATTACK,

		MOVE_EXPLORE,

		MOVE,
	}

	public TYPE type;
	public float localRangeVariable;
	public GameObject aimTarget;
	public Vector2 aimPosV2;

	public bool isPlayUseInteractiveItemAnimation;
}
