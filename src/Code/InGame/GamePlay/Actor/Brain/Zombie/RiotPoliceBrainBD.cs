/*
 * Riot police brain whose initialization builds its own idle-detection and beaten handlers and
 * passes this brain to each.
 */
using Code.InGame.GamePlay.Actor.Brain.Zombie.Beaten;
using Code.InGame.GamePlay.Actor.Brain.Zombie.Idel;

namespace Code.InGame.GamePlay.Actor.Brain.Zombie
{
    public class RiotPoliceBrainBD : ZombieBrainBD
    {
        private ZombieIdelDetectHandler mIdelDetectHandler;
        private RitoPoliceBeatenHandler mBeatenHandler;

        public RiotPoliceBrainBD()
        {
        }


        protected override void DoInitialize()
        {
            // Each DoInitialize call creates a new pair of handlers, replacing any earlier ones.
            mIdelDetectHandler = new ZombieIdelDetectHandler();
            mIdelDetectHandler.Initialize(this);
            mBeatenHandler = new RitoPoliceBeatenHandler();
            mBeatenHandler.Initialize(this);
        }
    }
}
