/*
 * Turns a screen touch-up into a MOVE command toward the world point, with a stop distance of 0.4.
 * It then broadcasts the tapped floor point in 2D.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

namespace Code.InGame.GamePlay.Actor.New.Brain.SimpleMove
{
    //处理简单移动
    public class PlayerBrainHandleSimpleMove
    {
        private PlayerBrainBD mBrain;

        public void Initialize(PlayerBrainBD _brain)
        {
            mBrain = _brain;            
            EasyTouch.On_TouchUp += OnClickOnScreen;
        }

        public void Dispose()
        {
            EasyTouch.On_TouchUp -= OnClickOnScreen;
        }

        private void OnClickOnScreen(Gesture gesture)
        {
            // A touch on a picked object is ignored unless that object is ZombieDropArea. A touch
            // on nothing always moves.
            if (gesture.pickedObject!=null && gesture.pickedObject.name!="ZombieDropArea")
            {
                return;
            }

            // The point is converted from touch index 0.
            var worldV3 = gesture.GetTouchToWorldPoint(0);
            var worldV2 = new Vector2(worldV3.x, worldV3.y);

            var newCommandArg = new PlayerCommandArgBD
            {
                commandType = PlayerCommandArgBD.COMMAND_TYPE.MOVE,
                moveAimPosV3 = worldV3,
                targetKind = PlayerCommandArgBD.TARGET_KIND.MOVE,
                targetType = PlayerCommandArgBD.TARGET_TYPE.POS,
                stopDistance = 0.4f,
            };

            // Passing false replaces any command that is queued or running.
            mBrain.PushNewCommand(newCommandArg, false);
            CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapOnFloor", worldV2);
        }        
    }
}
