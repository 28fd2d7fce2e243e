/*
 * An action that flips IsSober on each run, mirrors it to the Animator bool "isSober" and
 * succeeds. The starting state is chosen at random, 50/50, in OnAwake. IsDuringSober reads this
 * flag.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

public class WitchSwitchSleepSober : BehaviorDesigner.Runtime.Tasks.Action
{
	[HideInInspector]
	public bool IsSober;

	private Animator animator;
	
	public override void OnAwake()
	{
		IsSober = Random.value < .5f;
		animator = GetComponent<Animator>();
	}

	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		IsSober = !IsSober;
		animator.SetBool("isSober",IsSober);
		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
	}
}
