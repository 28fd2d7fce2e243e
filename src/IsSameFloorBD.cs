/*
 * Treats the actor as on the target's floor when the ground found by a 10-unit downward ray from
 * the target position, on "PhysicStaicBlock", lies within 1.5 units of the actor's y. With no
 * ground within 10 units it fails.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

[TaskCategory("Game/Logic")]
public class IsSameFloorBD : BehaviorDesigner.Runtime.Tasks.Conditional
{
	private ActorBTObjectHolderBasic mObjectHolder;

	public IsSameFloorBD()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ActorBTObjectHolderBasic>();
	}

	override
	public TaskStatus OnUpdate()
	{
		int layerMask = 0;
		CEAttribute.SetAttribute(ref layerMask, LayerMask.NameToLayer("PhysicStaicBlock"));

		Vector3 pos = mObjectHolder.actorCommand.TargetPosV3;

		RaycastHit2D hit = Physics2D.Raycast(new Vector2(pos.x, pos.y), Vector2.down, 10f, layerMask);
		if (hit.collider == null)
		{
			return TaskStatus.Failure;
		}
		
		// Worked example: actor y 3.0 and ground y 2.0 give a difference of 1.0, so Success.
		// Ground y 1.0 gives 2.0, so Failure.
		return Mathf.Abs(transform.position.y - hit.point.y) > 1.5f ? TaskStatus.Failure : TaskStatus.Success;
	}
}
