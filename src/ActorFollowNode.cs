/*
 * Moves this node onto its target's position every frame, and destroys the node once the target is
 * gone or destroyed.
 */
using UnityEngine;

/// <summary>
/// 角色身上的跟随节点
/// </summary>
public class ActorFollowNode : MonoBehaviour {
	[HideInInspector]
	public Transform target;

	private Transform mTarns;

	void Start()
	{
		mTarns = transform;
	}

	void Update()
	{
		if (target != null)
		{
			mTarns.position = target.position;
		}
		else
		{
			Destroy(gameObject);
		}

	}
}
