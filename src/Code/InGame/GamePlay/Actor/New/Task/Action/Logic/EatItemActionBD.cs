/*
 * Behavior tree action that uses up one unit of the item held in CurrentCommand.throwOrEatItemVo
 * through PlayerVoHanlder and then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace Code.InGame.GamePlay.Actor.New.Task.Action.Logic
{
    public class EatItemActionBD : global::BehaviorDesigner.Runtime.Tasks.Action
    {
        private PlayerObjectHolder mObjectHolder;

        public override void OnAwake()
        {
            mObjectHolder = GetComponent<PlayerObjectHolder>();
        }

        public override TaskStatus OnUpdate()
        {
            // The count is fixed at one per run.
            PlayerVoHanlder.UseItem(mObjectHolder.CurrentCommand.throwOrEatItemVo, 1);
            return TaskStatus.Success;
        }
    }
}
