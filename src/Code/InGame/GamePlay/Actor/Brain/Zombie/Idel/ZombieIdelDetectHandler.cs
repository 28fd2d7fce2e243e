/*
 * Turns an enemy-found event from the zombie's owner into two commands on the zombie brain's
 * stack. The enemy object is the target of both commands, and the order of the pushes decides
 * which one runs first.
 */
using Code.InGame.GamePlay.Actor.Common.Command;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.Brain.Zombie.Idel
{
    //僵尸发现敌人,变成ALERT状态
    public class ZombieIdelDetectHandler
    {
        private ZombieBrainBD mBrain;
        public void Initialize(ZombieBrainBD _brain)
        {
            mBrain = _brain;
            mBrain.Owner.RegisterEvent<GameObject>(BDConfig.EVENT.ZOMBIE_FOUND_ENEMEY.ToString(), OnZombieFoundEnemey);
        }

        private void OnZombieFoundEnemey(GameObject _enemy)
        {
            var alertArg = new ZombieCommandArgBD
            {
                aimTarget = _enemy,
                commandType = ZombieCommandArgBD.COMMAND_TYPE.ALERT
            };

            var chaseArg = new ZombieCommandArgBD
            {
                aimTarget = _enemy,
                commandType = ZombieCommandArgBD.COMMAND_TYPE.CHASE_ATTACK
            };

            // The brain keeps its commands on a stack, so the chase goes in first and the alert
            // goes in last. This makes ALERT pop first, and CHASE_ATTACK runs after it ends.
            mBrain.PushNewCommand(chaseArg);
            mBrain.PushNewCommand(alertArg);
        }

    }
}
