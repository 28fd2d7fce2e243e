using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using Code.InGame.GamePlay.Actor.Common.Command;

/// <summary>
/// Runs as a task after the zombie brain reports a new command. It sets the holder's current
/// command to the popped command, or to a shared idle command when the stack is empty.
/// </summary>
public class ZombiePopNextCommandBD : Action
{
    public ZombieBrainBD brain;

    private ZombieObjectHolder mObjectHolder;
    private ZombieCommandArgBD idelCommandArg;

    public override void OnAwake()
    {
        mObjectHolder = this.GetComponent<ZombieObjectHolder>();
        idelCommandArg = new ZombieCommandArgBD
        {
            commandType = ZombieCommandArgBD.COMMAND_TYPE.IDEL
        };
    }

    public override TaskStatus OnUpdate()
    {
        // The idle fallback keeps CurrentCommand from ever being null after this task runs.
        mObjectHolder.CurrentCommand = brain.PopAndRunNextCommand() ?? idelCommandArg;
        return TaskStatus.Success;
    }
}
