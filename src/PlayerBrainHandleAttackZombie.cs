/*
 * Converts a tap on an enemy into an ATTACK command. After Initialize it listens for the
 * tapped-enemy notification and pushes a command carrying the tapped GameObject as the attack
 * target. Dispose removes the listener.
 */
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

/// <summary>
/// 看到周围的僵尸，执行攻击动作
/// 点击某个僵尸
/// </summary>
public class PlayerBrainHandleAttackZombie
{
    private PlayerBrainBD mBrain;

    public PlayerBrainHandleAttackZombie()
    {

    }


    public void Initialize(PlayerBrainBD _brain)
    {
        this.mBrain = _brain;
        CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::GameTapOnEnemey", OnTapEnemey);
    }

    public void Dispose()
    {
        CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::GameTapOnEnemey", OnTapEnemey);
    }

    private void OnTapEnemey(GameObject _target)
    {
        PlayerCommandArgBD commandArg = new PlayerCommandArgBD()
        {
            commandType = PlayerCommandArgBD.COMMAND_TYPE.ATTACK,
            targetKind = PlayerCommandArgBD.TARGET_KIND.ATTACK,
            currentAttackTarget = _target
        };
        // Pushed with false as the second argument, unlike the weapon, item and beaten commands,
        // which pass true.
        this.mBrain.PushNewCommand(commandArg, false);
    }
}
