/*
 * Reacts to hits on the player through an event registered on the brain's Owner. A hit with a
 * positive attack value lowers the player's blood and updates the blood bar. If blood falls to
 * zero or below, the player-died notification is broadcast. Otherwise the base class's regular hit
 * effects play, and a chance roll may push a BEATEN command to the brain.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Brain.Common;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;

/// <summary>
/// 玩家行为
/// 处理过程：
/// 1.播放受到普通伤害的特效
/// 2.如果生命值为零，播放死亡
/// 3.如果生命值未零，概率性播放Beaten 受到重击，浮空攻击
/// </summary>
public class PlayerBeatenHandler: ActorBeatenHandlerBasic
{
    private PlayerBrainBD mBrain;

    public PlayerBeatenHandler()
    {

    }

    public void Initialize(PlayerBrainBD _brain)
    {
        this.mBrain = _brain;

        this.mBrain.Owner.RegisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
        // Gives the base class the body holder and its sprites, which must be in place before the
        // first hit effect plays.
        DoInitializeBasic(this.mBrain.bodyObjectHolder);
    }

    public void Dispose()
    {

    }

    // 设计的时候，我们是想做出玩家受到攻击，直接无视Brain逻辑，自行处理行为的
    // 受到攻击时就掉血，但是只有他自己的Brain有机会得知什么时候掉血，并播放动画
    // 所以为了可以直接做动画，我们用BD提供的EventDispatcher来处理
    private void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        // A zero or negative value is treated as a miss and changes nothing.
        if (_hitInfo.attackValue > 0)
        {
            //有命中，先让玩家掉血, 减血后如果小于等于0，则死亡。这个任务结束，触发游戏失败
            PlayerProperty property = VoManger.instance.playerVo.property;
            property.SubBlood(_hitInfo.attackValue);
            this.mBrain.bodyObjectHolder.bloodBar.Show((int)property.currentBlood, (int)property.maxBlood);

            // The cast truncates, so 0.6 remaining blood already counts as dead.
            if ((int)property.currentBlood <= 0)
            {
                CopyEngineFacade.NOTIFY.Broadcast("notify::CallToHandlerPlayerDied");
            }
            else
            {
                PlayBetanRegularEffect(_hitInfo.attackValue, _hitInfo.isCriticalHit);
                // Integer Random.Range returns 0 to 100 here, so 11 of 101 values pass, about
                // 10.9%.
                if (Random.Range(0, 101) <= 10) //10%的概率受到强攻击
                {
                    PlayerCommandArgBD beatenCmd = new PlayerCommandArgBD()
                    {
                        commandType = PlayerCommandArgBD.COMMAND_TYPE.BEATEN
                    };
                    mBrain.PushNewCommand(beatenCmd, true);
                }
            }
        }
    }
    
}
