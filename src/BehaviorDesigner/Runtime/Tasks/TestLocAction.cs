/*
 * Behavior Designer action that logs its shared integer parameter on every update and always
 * reports success.
 */
using BehaviorDesigner.Runtime; 
using UnityEngine;
namespace BehaviorDesigner.Runtime.Tasks
{
	public class TestLocAction : Action{
		
		public SharedInt param ; 
		public override TaskStatus OnUpdate()
		{
			Debug.Log("Value is : " + param.Value); 
			return TaskStatus.Success;
		}
	}
}
