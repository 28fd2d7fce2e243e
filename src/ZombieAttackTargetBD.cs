/*
 * Reads IAttackableObject from the command's currentAttackTarget, the field
 * FindFirstAttableTargetZombieBD fills. It hands that object to the attack proxy's normal or skill
 * attack according to attackType, and succeeds in one tick.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using Code.InGame.GamePlay.Actor.Common.AttackProxy;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class ZombieAttackTargetBD : BehaviorDesigner.Runtime.Tasks.Action
{
	public enum ATTACK_TYPE
	{
		NORMAL,
		SKILL
	}
	
	public ATTACK_TYPE attackType;
	
	private ActorAttackProxyBase mAttackProxy;

	private ZombieObjectHolder mObjectHolder;
	
	
	public ZombieAttackTargetBD()
	{
		
	}
	
	public override void OnAwake()
	{
		mObjectHolder = GetComponent<ZombieObjectHolder>();
		mAttackProxy = GetComponent<ActorAttackProxyBase>();
	}
	
	public override TaskStatus OnUpdate()
	{
		var attackTarget = mObjectHolder.CurrentCommand.currentAttackTarget.GetComponent<IAttackableObject>();

		if (attackType == ATTACK_TYPE.NORMAL)
		{
			mAttackProxy.NormalAttack(attackTarget);
		}
		else
		{
			mAttackProxy.SkillAttack(attackTarget);
		}
		return TaskStatus.Success;
	}
}
