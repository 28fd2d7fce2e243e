/*
 * Behavior reference whose subtree comes from a shared variable. It returns the shared
 * ExternalBehavior, or the one loaded from resource path BD/Dummy when the variable holds none,
 * always as a one-element array.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace Code.InGame.GamePlay.Actor.Task.Commonn.Action.Common
{
    [TaskIcon("BehaviorTreeReferenceIcon.png")]
    public class ExternalBehaviorTree : BehaviorReference
    {
        public SharedExternalTree externalTree;

        public override ExternalBehavior[] GetExternalBehaviors()
        {
            if (externalTree.Value != null)
            {
                return new[] {externalTree.Value};
            }
            else
            {
                return new[] {CopyEngineFacade.RES.GetRes<ExternalBehavior>("BD/Dummy")};
            }
        }
    }
}
