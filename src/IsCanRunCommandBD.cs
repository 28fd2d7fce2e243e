/*
 * Succeeds only when the player's current command type equals the configured runCommandType, so
 * the branch under it runs just for that command.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

[TaskCategory("Game/Command")]
[TaskDescription("是否执行后续的命令")]
public class IsCanRunCommandBD : BehaviorDesigner.Runtime.Tasks.Conditional
{
	public PlayerCommandArgBD.COMMAND_TYPE runCommandType;

	private PlayerObjectHolder mObjectHolder;

	public IsCanRunCommandBD()
	{
	}

	public override void OnAwake()
	{
		mObjectHolder = GetComponent<PlayerObjectHolder>();
	}

	override
	public TaskStatus OnUpdate()
	{
		return mObjectHolder.CurrentCommand.commandType == runCommandType ? TaskStatus.Success : TaskStatus.Failure;
	}
}
