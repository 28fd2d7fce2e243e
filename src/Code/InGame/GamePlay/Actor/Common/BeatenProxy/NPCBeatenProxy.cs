/*
 * Broadcasts an NPC-death notification, then runs the base zombie death handling.
 */
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Common.BeatenProxy
{
    public class NPCBeatenProxy : ZombieBeatenProxy
    {
        protected override void OnActorDead()
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::OnNpcDead");
            base.OnActorDead();
        }
    }
}
