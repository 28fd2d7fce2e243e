/*
 * Applies hits to a zombie through its brain: positive damage lowers the vo's blood, shows the
 * blood bar and then either ends in death handling or plays the hit effect and pushes reaction
 * commands. Initialize must run first, since it stores the brain and registers the hit handler. On
 * death the zombie either gets a chest command or explodes and is removed along with its vo.
 */
using Code.InGame.GamePlay.Actor.Common.Command;
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.BeatenProxy
{
    public class ZombieBeatenProxy:ActorBeatenProxyBase
    {
        protected  ZombieBrainBD mBrain;

        public ZombieBeatenProxy()
        {
            
        }

        public void Initialize(ZombieBrainBD _brain)
        {
            mBrain = _brain;
            // The handler listens under the same event name that ActorBTObjectHolderBasic sends
            // hits to the behaviour tree with.
            mBrain.Owner.RegisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(),OnReceiveHitInfo);
            
            DoInitializeBasic(mBrain.objectHolder);
        }

 

        protected override void OnReceiveHitInfo(HitInfoData _hitInfo)
        {
            // Zero or negative attacks only play the hit effect and leave blood unchanged.
            if (_hitInfo.attackValue > 0)
            {
                ActorVo vo = mBrain.objectHolder.vo;
                MetaActorInfo meta = mBrain.objectHolder.meta;
                GameObject go = mBrain.objectHolder.gameObject;
                
                //受击判断是否死亡
                if (vo.blood <= 0)
                {
                    // An already dead zombie ignores further hits, so death handling runs at most
                    // once per blood drop to 0.
                    return;
                }
                
                vo.SubBlood(_hitInfo.attackValue);
                // Shown after the subtraction; if blood goes below 0, Show clamps it to 0 for the
                // bar.
                mBrain.objectHolder.bloodBar.Show(vo.blood,meta.blood);
                if (vo.blood <= 0)
                {
                    // The killing blow plays only the damage number, not the regular beaten
                    // effect.
                    PlayHitNumFX(_hitInfo.attackValue,_hitInfo.isCriticalHit);
                    OnActorDead();
                }
                else
                {
                    PlayBetanRegularEffect(_hitInfo.attackValue,_hitInfo.isCriticalHit);
                    
                    //当前指令为空,立马进入reaction状态
                    if (mBrain.CurrentCommand == null)
                    {
                        ZombieCommandArgBD commandArg = new ZombieCommandArgBD()
                        {
                            aimTarget = _hitInfo.attacker,
                            commandType = ZombieCommandArgBD.COMMAND_TYPE.CHASE_ATTACK
                        };
                        // An idle zombie reacts by chasing the attacker.
                        mBrain.PushNewCommand(commandArg);
                    }
                    
                    //被击打播完打断原动作的概率
                    int percent = UnityEngine.Random.Range(0,101);
                    // Random.Range with ints excludes the maximum, so percent runs from 0 to 100
                    // and 11 of those 101 values pass, about 10.9%.
                    if (percent <= 10)
                    {
                        // The current command is pushed back first so it can resume after the
                        // BEATEN command pushed next; an idle brain has none, so the chase resumes.
                        if (mBrain.CurrentCommand != null)
                        {
                            mBrain.PushNewCommand(mBrain.CurrentCommand);
                        }

                        ZombieCommandArgBD commandArg = new ZombieCommandArgBD()
                        {
                            commandType = ZombieCommandArgBD.COMMAND_TYPE.BEATEN
                        };
                        mBrain.PushNewCommand(commandArg);
                    }
                }

            }
            else
            {
                PlayBetanRegularEffect(_hitInfo.attackValue,_hitInfo.isCriticalHit);
            }
        }

        /// <summary>
        /// Subclasses may override this to change what happens when blood reaches 0.
        /// </summary>
        protected  virtual void OnActorDead()
        {
            ActorVo vo = mBrain.objectHolder.vo;
            MetaActorInfo meta = mBrain.objectHolder.meta;
            GameObject go = mBrain.objectHolder.gameObject;
            
            //是否掉落宝箱
            int random = Random.Range(0,100);
            // The roll is 0 to 99, so dropChestPercent is the chance in percent: 0 never drops a
            // chest, 100 always does.
            if (random < meta.dropChestPercent)
            {
                // On the chest path the object stays in the scene and the brain handles the
                // DIDE_CHEST command.
                ZombieCommandArgBD commandArg = new ZombieCommandArgBD();
                commandArg.commandType = ZombieCommandArgBD.COMMAND_TYPE.DIDE_CHEST;
                mBrain.PushNewCommand(commandArg);
            }else{
                //爆炸特效
                GameObject fxGo = GeneralUtils.CECloneFromPool(mBrain.objectHolder.ExplodPrefab,go.transform.position);
                fxGo.GetComponent<CEExplosion2D>().Explode();
                Object.Destroy(go);
                // The vo leaves the building's active stuff list together with the object.
                VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(vo);
            }
        }


    }

}
