/*
 * Bridges animator state exits to the behaviour tree. Start hands this component to every
 * AnimationStateEventProxy on the Animator. Each event they report is then sent to the
 * BehaviorTree under the enum value's name, with optional logging.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(BehaviorTree))]
public class BDAnimationEventProxy : MonoBehaviour
{
	private BehaviorTree	mBT;
	public bool				isShowDevLog;
	
	void Start ()
	{
		mBT = GetComponent<BehaviorTree>();
		Animator animator = GetComponent<Animator>();
		var stateEventProxyList = animator.GetBehaviours<AnimationStateEventProxy>();
		if (stateEventProxyList == null || stateEventProxyList.Length <= 0)
		{ return; }

		foreach (var proxy in stateEventProxyList)
		{
			proxy.SetTarget(this);
		}
	}

	public void OnReceiveAnimationEvent(AnimationConfig.EVENT _event)
	{
		if (isShowDevLog)
		{
			Debug.Log("Receive animation event : " + _event);
		}

		mBT.SendEvent(_event.ToString());
	}
}
