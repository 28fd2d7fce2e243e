/*
 * Turns taps on item icons into brain commands. The tapped index picks an entry in the player's
 * usable item list. A throwable item becomes a THROW_ITEM command carrying the item's prefab, and
 * food becomes a USE_ITEM command. Any other type, or an empty slot, does nothing. The listener is
 * added in Initialize and removed in Dispose.
 */
using UnityEngine;


namespace Code.InGame.GamePlay.Actor.New.Brain.EatOrThrowItem
{
    public class PlayerBrainHandleEatOrThrowItem
    {
        private PlayerBrainBD mBrain;
        private PlayerVo mPlayerVo;

        public void Initialize(PlayerBrainBD _brain)
        {
            this.mBrain = _brain;
            // Captured once here, so every later tap reads this same PlayerVo object.
            this.mPlayerVo = VoManger.instance.playerVo;

            CopyEngineFacade.NOTIFY.AddListener<int>("notify::GameTapUIItemIcon", OnTapUIItemIcon);
        }

        public void Dispose()
        {
            CopyEngineFacade.NOTIFY.RemoveListener<int>("notify::GameTapUIItemIcon", OnTapUIItemIcon);
        }

        private void OnTapUIItemIcon(int _index)
        {
            // The tap index is used directly as the list position; a null entry means an empty
            // slot.
            ItemVo itemVo = mPlayerVo.useableItemList[_index];
            if (itemVo == null)
            {
                return;
            }
            if (itemVo.meta.type == MetaItem.ITEM_TYPE.THROWABLE)
            {
                ThrowItem(itemVo);
            }else if (itemVo.meta.type == MetaItem.ITEM_TYPE.FOOD)
            {
                EatItem(itemVo);
            }
        }

        private void ThrowItem(ItemVo _vo)
        {
            PlayerCommandArgBD throwCommand = new PlayerCommandArgBD()
            {
                commandType = PlayerCommandArgBD.COMMAND_TYPE.THROW_ITEM,
                ThrowOrEatItemPrefab = CopyEngineFacade.RES.GetRes<GameObject>("Prefab/Item/" + _vo.metaID),
                throwOrEatItemVo = _vo
            };
            mBrain.PushNewCommand(throwCommand, true);
        }

        private void EatItem(ItemVo _vo)
        {
            // Eating carries only the item data; no prefab is loaded for it.
            PlayerCommandArgBD eatCommand = new PlayerCommandArgBD()
            {
                commandType = PlayerCommandArgBD.COMMAND_TYPE.USE_ITEM,
                throwOrEatItemVo = _vo
            };
            mBrain.PushNewCommand(eatCommand, true);
        }
    }
}
