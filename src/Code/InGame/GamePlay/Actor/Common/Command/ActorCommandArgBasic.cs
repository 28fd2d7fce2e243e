using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.Command
{
    /// <summary>
    /// 角色行为参数
    /// </summary>
    public abstract class ActorCommandArgBasic
    {
        /// <summary>
        /// 指令目标位置
        /// </summary>
        public abstract Vector3 TargetPosV3 { get; }

        /// <summary>
        /// 是否存在指令目标
        /// </summary>
        public abstract bool IsHaveCommandTarget { get; }
    }

}
