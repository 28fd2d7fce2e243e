/*
 * Turns weapon changes into brain commands. Tapping a weapon icon stores the new index in the
 * player data and pushes a CHANGE_WEAPON command. A UseWeaponChange notification pushes the same
 * command without touching the index. Initialize adds both listeners, and Dispose must be called
 * to remove them.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.New.Brain.ChangeWeapon
{
    // 玩家通过点击UI图标的方式，切换使用不同的武器
    public class PlayerBrainHandleChangeWeapon
    {
        private PlayerBrainBD mBrain;

        public PlayerBrainHandleChangeWeapon()
        {

        }

        public void Initialize(PlayerBrainBD _brain)
        {
            this.mBrain = _brain;

            CopyEngineFacade.NOTIFY.AddListener<int>("notify::GameTapUIWeaponIcon", OnTapUIWeaponIcon);
            CopyEngineFacade.NOTIFY.AddListener("notify::UseWeaponChange", OnReceveUseWeaponChange);
        }

        public void Dispose()
        {
            CopyEngineFacade.NOTIFY.RemoveListener<int>("notify::GameTapUIWeaponIcon", OnTapUIWeaponIcon);
            CopyEngineFacade.NOTIFY.RemoveListener("notify::UseWeaponChange", OnReceveUseWeaponChange);
        }

        private void OnTapUIWeaponIcon(int _index)
        {
            // Tapping the weapon that is already selected does nothing, so no redundant command is
            // queued.
            if (VoManger.instance.playerVo.selectWeaponIndex == _index)
            {
                return;
            }
            VoManger.instance.playerVo.selectWeaponIndex = _index;
            PushChangeWeaponCommand();    
        }

        private void OnReceveUseWeaponChange()
        {
            PushChangeWeaponCommand();
        }

        private void PushChangeWeaponCommand()
        {
            PlayerCommandArgBD newCommand = new PlayerCommandArgBD()
            {
                commandType = PlayerCommandArgBD.COMMAND_TYPE.CHANGE_WEAPON
            };
            // Pushed with true as the second argument, like the item and beaten commands; the
            // attack handler passes false.
            mBrain.PushNewCommand(newCommand, true);
        }
    }
}
