/*
 * A behavior-tree conditional that fails once the owner takes a hit with a positive attack value
 * and succeeds otherwise. OnStart decides whether an earlier hit still counts, then registers
 * listeners for hit info and the search-quit event. OnReceiveHitInfo raises the flag and records
 * the time. A counted hit, the quit event or OnBehaviorComplete removes the listeners.
 */
using BD;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class BeatenThenBreak : BehaviorDesigner.Runtime.Tasks.Conditional {

	private bool mIsReceiveBeaten;
	private float mLastReceiveBeatenTime;
	
	public BeatenThenBreak()
	{
		
	}

	public override void OnStart()
	{
		// A hit only carries over into a restart within 0.2 s. With a hit at 5.0 and a restart at
		// 5.1, the flag stays true and the task fails again. A restart at 5.3 clears it.
		if (Time.time - mLastReceiveBeatenTime > 0.2f)
		{
			mIsReceiveBeaten = false;            
		}
		
		// A restart without a hit or a quit still holds both listeners; they are dropped first so
		// each is added once.
		Owner.UnregisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
		Owner.UnregisterEvent(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnSearchCommandQuit);
		Owner.RegisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
		Owner.RegisterEvent(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnSearchCommandQuit);
	}

	public override TaskStatus OnUpdate()
	{
		return mIsReceiveBeaten ? TaskStatus.Failure : TaskStatus.Success;
	}

	public override void OnBehaviorComplete()
	{
		Owner.UnregisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
		Owner.UnregisterEvent(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnSearchCommandQuit);
	}
	
	private void OnReceiveHitInfo(HitInfoData _hitInfo)
	{
		// Hits with zero or negative attackValue are ignored, and the listener stays registered.
		if (_hitInfo.attackValue > 0)
		{
			Debug.Log("Receive hit info during search");
			mIsReceiveBeaten = true;
			mLastReceiveBeatenTime = Time.time;
			// Only the first counted hit per start is recorded. Dropping the listener keeps later
			// hits from moving the timestamp.
			Owner.UnregisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
		}
	}

	private void OnSearchCommandQuit()
	{
		// Quitting the search drops both listeners, so hits that arrive afterwards leave the flag
		// unchanged.
		Owner.UnregisterEvent(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnSearchCommandQuit);
		Owner.UnregisterEvent<HitInfoData>(BDConfig.EVENT.RECEIVE_HIT_INFO.ToString(), OnReceiveHitInfo);
	}
}
