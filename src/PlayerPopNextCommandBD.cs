using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

/// <summary>
/// Runs as a task after the brain reports a new command. It sets the holder's current command to
/// the popped command, or to an idle command when the stack is empty. It attaches the selected
/// weapon meta and writes the weapon type to the shared tree variable.
/// </summary>
public class PlayerPopNextCommandBD : Action
{
    public PlayerBrainBD brain;
    public SharedInt weaponType;

    private PlayerObjectHolder mObjectHolder;
    private PlayerCommandArgBD idelCommandArg;

    public override void OnAwake()
    {
        mObjectHolder = this.GetComponent<PlayerObjectHolder>();
        // A single idle command is built once and reused every time the stack is empty.
        idelCommandArg = new PlayerCommandArgBD
        {
            commandType = PlayerCommandArgBD.COMMAND_TYPE.IDEL,            
        };
    }

    public override TaskStatus OnUpdate()
    {
        mObjectHolder.CurrentCommand = brain.PopAndRunNextCommand() ?? idelCommandArg;
        // The weapon meta is attached on every pop, so a weapon change appears on the next
        // command.
        mObjectHolder.CurrentCommand.weaponMeta = GetCurrentWeaponMeta();
        weaponType.Value = (int) mObjectHolder.CurrentCommand.weaponMeta.weaponType;

        return TaskStatus.Success;
    }

    private static MetaWeaponInfo GetCurrentWeaponMeta()
    {
        var selectedWeaponIndex = VoManger.instance.playerVo.selectWeaponIndex;
        // An index of -1 means no weapon is selected, and the hand weapon meta is loaded.
        if (selectedWeaponIndex == -1)
        {
            return CopyEngineFacade.RES.GetRes<MetaWeaponInfo>("Meta/Weapon/MetaWeaponHand");
        }
        var playerMetaWeapon = VoManger.instance.playerVo.weaponList[selectedWeaponIndex];
        // An empty slot gives null. Otherwise the meta is loaded by its metaID under Meta/Weapon.
        return playerMetaWeapon != null ? CopyEngineFacade.RES.GetRes<MetaWeaponInfo>("Meta/Weapon/" + playerMetaWeapon.metaID) : null;
    }
}
