/*
 * A conditional that succeeds when the ZombieObjectHolder's current command type equals
 * runCommandType, so a branch runs only for that command. The holder is cached in OnAwake and must
 * sit on the same object.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.Command;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

[TaskCategory("Game/Command")]
[TaskDescription("是否执行后续的命令")]
public class IsCanRunZombieCommand : Conditional
{
    public ZombieCommandArgBD.COMMAND_TYPE runCommandType;

    private ZombieObjectHolder mObjectHolder;

    public override void OnAwake()
    {
        mObjectHolder = GetComponent<ZombieObjectHolder>();
    }

    public override TaskStatus OnUpdate()
    {
        return mObjectHolder.CurrentCommand.commandType == runCommandType ? TaskStatus.Success : TaskStatus.Failure;
    }
}
