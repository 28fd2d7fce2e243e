/*
 * Connects a zombie's behavior tree to combat. Initialize registers the attack and alert events
 * and builds one hit record, with the zombie as attacker and its meta attack as damage. Every
 * attack event hands that same record to the target's IAttackableObject, and each alert event
 * spawns the alert prefab under the zombie's alert root.
 */
using UnityEngine;
using Code.InGame.GamePlay.Common.DataType;
using Code.InGame.GamePlay.Building.Common.Vo;
using DG.Tweening;
using CopyEngine;
using Code.InGame.GamePlay.Actor.Common.IF;
using BehaviorDesigner.Runtime;

public class ZombieBDHandler
{
    private ZombieFacade mZombie;
    private HitInfoData mHitInfo;

    //================================ 外部函数
    public ZombieBDHandler()
    {
    }

    public void Initialize(ZombieFacade _zombie)
    {
        this.mZombie = _zombie;
        BehaviorTree tree = _zombie.GetComponent<BehaviorTree>();
        tree.RegisterEvent<object>(BDConfig.EVENT.ATTACK_TARGET.ToString(), this.OnReceiveAttackEvent);
        tree.RegisterEvent(BDConfig.EVENT.PLAY_ALERT_EFFECT.ToString(), this.OnReceivePlayAlertEffect);
        this.mHitInfo = new HitInfoData();
        this.mHitInfo.attacker = _zombie.gameObject;
        // Damage is fixed here: zombie hits have no miss or critical roll, and the critical flag
        // keeps its default.
        this.mHitInfo.attackValue = _zombie.meta.attack;
    }

    //================================ 内部函数

    //===================== 接受事件
    private void OnReceiveAttackEvent(object _target)
    {
        GameObject target = (GameObject)_target;
        IAttackableObject attackTarget = target.GetComponent<IAttackableObject>();
        attackTarget.OnReceiveHitInfo(this.mHitInfo);

    }

    private void OnReceivePlayAlertEffect()
    {
        GameObject effect = GameObject.Instantiate(this.mZombie.AlertPerfab);
        effect.transform.parent = this.mZombie.alertRoot;
        // A zero local position centres the effect on alertRoot, so it moves with the zombie.
        effect.transform.localPosition = Vector3.zero;
    }
}
