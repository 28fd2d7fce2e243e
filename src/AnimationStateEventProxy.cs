/*
 * Animator state behaviour that, on each exit of its state, forwards its eventType to the
 * BDAnimationEventProxy given to SetTarget. SetTarget must run before the first exit.
 */
using UnityEngine;

public class AnimationStateEventProxy : StateMachineBehaviour
{
	public AnimationConfig.EVENT eventType;
	
	private BDAnimationEventProxy	mTarget;
	
	public void SetTarget(BDAnimationEventProxy _target)
	{
		mTarget = _target;
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		mTarget.OnReceiveAnimationEvent(eventType);
	}
}
