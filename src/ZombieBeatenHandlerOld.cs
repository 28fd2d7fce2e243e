/*
 * Older hit handling for a zombie, the variant ZombieFacade creates. DoInitialzie fetches the
 * behavior tree's aimTarget variable and the blood bar under the follow node. HandleHitInfo
 * subtracts positive hits and, when blood reaches zero, destroys the zombie and removes its record
 * from the current building. Otherwise it makes the attacker the aim target if none is set. It
 * returns true only for the killing hit.
 */
using Code.InGame.GamePlay.Actor.Common.DataType;
using Code.InGame.GamePlay.Building.Common.Vo;
using DG.Tweening;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ZombieBeatenHandlerOld: ActorBeatenHandlerBasicOld
{
    //======================== 内部变量
    private ZombieFacade mZombie;
    private SharedGameObject aimTarget;
    private ActorBloodBar mBloodBar;



    //======================== 外部函数
    protected override void DoInitialzie(GameObject _target)
    {
        this.mZombie = _target.GetComponent<ZombieFacade>();
        BehaviorTree tree = this.mZombie.GetComponent<BehaviorTree>();
        // The tree must define a shared GameObject variable named "aimTarget".
        this.aimTarget = (SharedGameObject)tree.GetVariable("aimTarget");
        this.mBloodBar = this.mZombie.followNode.transform.Find("BloodBar").GetComponent<ActorBloodBar>();
        this.mBloodBar.Initialize(this.mZombie.vo.blood, this.mZombie.meta.blood);
    }

    //======================== 内部
    protected override bool HandleHitInfo(HitInfoData _hitInfo)
    {
        if (_hitInfo.attackValue > 0)
        {
            this.mZombie.vo.SubBlood(_hitInfo.attackValue);
            this.mBloodBar.Show(this.mZombie.vo.blood, this.mZombie.meta.blood);
            if (this.mZombie.vo.blood <= 0)
            {
                GameObject.Destroy(this.mZombie.gameObject);
                VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(this.mZombie.vo);
                return true;
            }
            else
            {
                // An existing target is kept, so a second attacker does not pull the zombie away
                // from the first.
                if (this.aimTarget.Value == null)
                {
                    this.aimTarget.Value = _hitInfo.attacker;
                }
                return false;
            }
        }
        else
        {
            //是击惧类
            return false;
        }
    }
}
