/*
 * Behaviour-tree action that empties the shared hit-info list and always succeeds; the list's
 * Value must be non-null.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("CopyEngine")]
	[TaskDescription("处理角色受到的攻击")]
	public class HandleHitInfo : Action
	{
		public SharedBool 				playHitEffectTrigger;
		public SharedHitInfoDataList	hitInfoList;
		
		public override TaskStatus OnUpdate()
		{
			hitInfoList.Value.Clear();
			return TaskStatus.Success;
		}
	}
}
