/*
 * An action that copies the target, destination, range and animation flag of the current command
 * into separate shared variables. Later tasks, such as range and facing checks, can then read them
 * directly.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("CopyEngine")]
    [TaskDescription("将当前指令的信息的变量同步到SharedVariable中,方便其他的Task访问")]
    public class SyncCommanToShareVariable : Action
    {
        public SharedActorCommand currentCommand;
        [Tooltip("命令的目标,攻击命令则为攻击目标.探索命令则为探索的物品")]
        public SharedGameObject aimTarget;
        [Tooltip("移动命令的目的地")]
        public SharedVector2 aimPosV2;
        public SharedFloat localRangeVariable;
        [Tooltip("是否播放使用物品的动画")]
        public SharedBool isPlayUseInteractiveItemAnimation;

        public override TaskStatus OnUpdate()
        {
            // With no command the shared variables are left as they were, so they may still hold
            // values from an earlier command.
            if (currentCommand.Value == null)
                return TaskStatus.Failure;

            // Each of the four shared variables must be bound in the tree, because each is written
            // without a null check.
            aimTarget.Value = currentCommand.Value.aimTarget;
            aimPosV2.Value = currentCommand.Value.aimPosV2;
            localRangeVariable.Value = currentCommand.Value.localRangeVariable;
            isPlayUseInteractiveItemAnimation.Value = currentCommand.Value.isPlayUseInteractiveItemAnimation;
            return TaskStatus.Success;
        }
    }
}
