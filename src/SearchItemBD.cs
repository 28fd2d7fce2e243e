/*
 * Behavior tree action that calls Interactive with this GameObject on CurrentCommand.searchItem.
 * It fails when the command has no search item and otherwise succeeds in one tick.
 */
using BehaviorDesigner.Runtime.Tasks;

public class SearchItemBD : Action
{
    private PlayerObjectHolder mObjectHolder;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<PlayerObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        if (mObjectHolder.CurrentCommand.searchItem == null)
        {
            return TaskStatus.Failure;
        }

        mObjectHolder.CurrentCommand.searchItem.Interactive(this.gameObject);

        return TaskStatus.Success;
    }
}
