/*
 * Behavior tree action that broadcasts notify::playerEnterSearch with CurrentCommand.searchItemGo
 * as its payload, then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class SendPlayerEnterSearchNotify : Action
{
    private PlayerObjectHolder mObjectHolder;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<PlayerObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::playerEnterSearch",
            mObjectHolder.CurrentCommand.searchItemGo);
        return TaskStatus.Success;
    }
}
