/*
 * Turns a tap on an explorable item into an EXPLORE command for the player brain. The command
 * moves to the item's transform and stops at its interaction range.
 */
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.New.Brain.SearchItem
{
    //处理搜查物品
    public class PlayerBrainHandleSearchItem
    {
        private PlayerBrainBD mBrain;

        public void Initialize(PlayerBrainBD _brain)
        {
            mBrain = _brain;
            CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::GameTapOnExploreItem", OnTapExploreItem);
        }

        public void Dispose()
        {
            CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::GameTapOnExploreItem", OnTapExploreItem);
        }

        private void OnTapExploreItem(GameObject _target)
        {
            // A tap on empty space sends a null target, which is ignored.
            if (_target == null)
            {
                return;
            }

            // The tapped object must have an IInteractiveable component. Its range becomes the
            // stop distance.
            var iInteractiveable = _target.GetComponent<IInteractiveable>();

            var newCommandArg = new PlayerCommandArgBD
            {
                commandType = PlayerCommandArgBD.COMMAND_TYPE.EXPLORE,
                moveAimTarget = _target.transform,
                targetType = PlayerCommandArgBD.TARGET_TYPE.TRANSFROM,
                targetKind = PlayerCommandArgBD.TARGET_KIND.EXPLORE,
                stopDistance = iInteractiveable.InteractiveRange,
                searchItem = iInteractiveable,
                searchItemGo = _target,
            };

            // Passing false drops any pending or running command, so the new explore replaces it.
            mBrain.PushNewCommand(newCommandArg, false);
        }        
    }
}
