/*
 * Spawns the current command's throw-or-eat prefab at the throw point and runs its first-time
 * creation when it has one. It then launches the item with an impulse and, if the item has
 * positive torqueStrength, spins it. Finally it uses up one of that item. All of this happens in a
 * single tick that returns Success.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.New.Task.Action.Logic
{
	public class ThrowItemActionBD : BehaviorDesigner.Runtime.Tasks.Action
	{
		private PlayerObjectHolder bodyObjectHolder;

		public ThrowItemActionBD()
		{
		}

		public override void OnAwake()
		{
			bodyObjectHolder = GetComponent<PlayerObjectHolder>();
		}

		override
		public TaskStatus OnUpdate()
		{
			var itemToThrow = GameObject.Instantiate(bodyObjectHolder.CurrentCommand.ThrowOrEatItemPrefab);
			itemToThrow.transform.position = bodyObjectHolder.throwPH.position;
			var itemCreateHandler = itemToThrow.GetComponent<SceneActiveCreateStuffBasic>();
			if (itemCreateHandler != null)
			{
				itemCreateHandler.FirstTimeCreate();
			}

			var itemRigidbody = itemToThrow.GetComponent<Rigidbody2D>();
			var throwableItem = itemToThrow.GetComponent<IThrowableObject>();
			throwableItem.thrower = this.gameObject;

			// A positive x scale picks 60 and any other scale picks 120, which mirrors the angle
			// about 90.
			var dir = GeneralUtils.GetDirectionWithAngle2D(transform.localScale.x > 0 ? 60 : 120);
			itemRigidbody.AddForce(dir * throwableItem.throwStrength, ForceMode2D.Impulse);

			if (throwableItem.torqueStrength > 0)
			{
				// The torque sign is flipped with facing so the spin mirrors along with the throw
				// direction.
				itemRigidbody.AddTorque(transform.localScale.x > 0 ? -throwableItem.torqueStrength : throwableItem.torqueStrength);
			}

			// Uses one unit of the item's vo.
			PlayerVoHanlder.UseItem(bodyObjectHolder.CurrentCommand.throwOrEatItemVo, 1);
			return TaskStatus.Success;
		}
	}
}
