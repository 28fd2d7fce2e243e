/*
 * Handles hits for a zombie driven by a brain object. Initialize subscribes to the brain owner's
 * receive-hit event and runs the base setup on the brain's object holder. A positive hit on a
 * living zombie lowers its blood and updates the bar. On death it either queues a chest-drop
 * command or plays an explosion and removes the zombie and its saved record. If the zombie
 * survives, it plays the hit effect, starts a chase on an idle brain and sometimes pushes a
 * stagger command. A zero-value hit only plays the effect.
 */
using BehaviorDesigner.Runtime;
using Code.InGame.GamePlay.Actor.Brain.Common;
using Code.InGame.GamePlay.Actor.Common.Command;
using Code.InGame.GamePlay.Actor.Common.DataType;
using Code.InGame.GamePlay.Actor.Common.IF;
using Code.InGame.GamePlay.Actor.Meta;
using Code.InGame.GamePlay.Building.Common.Vo;
using Code.InGame.GamePlay.ObjectPool.MetaConfig;
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using CopyEngine;
using UnityEngine;
using CopyEngine.Product.CEParticleEffect;

public class ZombieBeatenHandler : ActorBeatenHandlerBasic
{
    //============================
    protected ZombieBrainBD mBrain;

    //============================
    public ZombieBeatenHandler()
    {
    }

    public void Initialize(ZombieBrainBD _brain)
    {
        this.mBrain = _brain;
        this.mBrain.Owner.RegisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), this.OnReceiveHitInfo);
        this.DoInitializeBasic(this.mBrain.objectHolder);
    }

    protected virtual void OnReceiveHitInfo(HitInfoData _hitInfo)
    {
        if (_hitInfo.attackValue > 0)
        {
            ActorVo vo = this.mBrain.objectHolder.vo;
            MetaActorInfo meta = this.mBrain.objectHolder.meta;
            GameObject go = this.mBrain.objectHolder.gameObject;
            // Hits on an already dead zombie are ignored, so the death branch runs only once.
            if (vo.blood <= 0)
            {
                return;
            }

            vo.SubBlood(_hitInfo.attackValue);
            this.mBrain.objectHolder.bloodBar.Show(vo.blood, meta.blood);
            if (vo.blood <= 0)
            {
                //Dead
                int percent = UnityEngine.Random.Range(0, 101);
                if (percent < meta.dropChestPercent)
                {
                    ZombieCommandArgBD newCommand = new ZombieCommandArgBD();
                    newCommand.commandType = ZombieCommandArgBD.COMMAND_TYPE.DIDE_CHEST;
                    this.mBrain.PushNewCommand(newCommand);
                }
                else
                {
                    GameObject effect = GeneralUtils.CECloneFromPool(this.mBrain.objectHolder.ExplodPrefab, go.transform.position);
                    CEExplosion2D explosion = effect.GetComponent<CEExplosion2D>();
                    explosion.Explode();
                    // Destroys the zombie object and drops its record from the current building's
                    // active stuff.
                    GameObject.Destroy(go);
                    VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(vo);
                }
            }
            else
            {
                this.PlayBetanRegularEffect(_hitInfo.attackValue, _hitInfo.isCriticalHit);
                // A chase toward the attacker starts only when the brain has no current command.
                if (this.mBrain.CurrentCommand == null)
                {
                    ZombieCommandArgBD newCommand = new ZombieCommandArgBD();
                    newCommand.aimTarget = _hitInfo.attacker;
                    newCommand.commandType = ZombieCommandArgBD.COMMAND_TYPE.CHASE_ATTACK;
                    this.mBrain.PushNewCommand(newCommand);
                }

                int percent = UnityEngine.Random.Range(0, 101);
                // The roll of 0 to 10 is 11 values out of 101, a little over 10%. The current
                // command is pushed first, then BEATEN, so the stagger goes on top and the old
                // command comes back after it. An idle brain has none, so the chase comes back.
                if (percent <= 10) //进入挨打,这10%概率进入被击中状态,
                {
                    if (this.mBrain.CurrentCommand != null)
                    {
                        this.mBrain.PushNewCommand(this.mBrain.CurrentCommand);
                    }
                    ZombieCommandArgBD newCommand = new ZombieCommandArgBD();
                    newCommand.commandType = ZombieCommandArgBD.COMMAND_TYPE.BEATEN;
                    this.mBrain.PushNewCommand(newCommand);
                }
            }
        }
        else
        {
            // Zero damage still plays the regular effect, with the value 0 and the hit's critical
            // flag.
            this.PlayBetanRegularEffect(_hitInfo.attackValue, _hitInfo.isCriticalHit);
        }
    }
}
