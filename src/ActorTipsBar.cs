/*
 * Shows a floating tip above the actor, picked from an ordered set of check rules. Awake hides the
 * bar by zeroing its scale and builds the rules. Start launches a coroutine loop that asks the
 * rules in order; on the first one that fires, it writes that rule's text, scales the bar in,
 * waits two seconds and scales it out. Each rule keeps its own show and check intervals, so the
 * bar holds no timing state of its own.
 */
using Code.InGame.GamePlay.Actor.Common.TipsBar.Sub;
using DG.Tweening;
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class ActorTipsBar : MonoBehaviour
{
	private Transform							mTrans;
	private TextMeshPro							mTipsTF;
	private List<ActorTipsCheckLogicBasic>		mAllCheckLogicList;

	void Awake()
	{
		mTrans                      = transform;
		mTipsTF                     = mTrans.Find("MsgTF").GetComponent<TextMeshPro>();
		mTrans.localScale           = Vector3.zero;
		mAllCheckLogicList          = new List<ActorTipsCheckLogicBasic>();

		InitAllCheckLogic();
	}

	/// <summary>
	/// List order is priority: blood, hunger, energy, weight, boss near, boss arrived. Show gaps
	/// are drawn once per bar, e.g. 10 to 20 s, and the float.MaxValue gap lets the boss-arrived
	/// tip show only once.
	/// </summary>
	private void InitAllCheckLogic()
	{
		ActorTipsPlayerPropertyCheckLogic bloodLogic = new ActorTipsPlayerPropertyCheckLogic(PlayerProperty.PROPERTY_TYPE.BLOOD);
		bloodLogic.InitCommonProperty(Random.Range(10f, 20f), "ActorTips_Blood");
		mAllCheckLogicList.Add(bloodLogic);

		ActorTipsPlayerPropertyCheckLogic hungerLogic = new ActorTipsPlayerPropertyCheckLogic(PlayerProperty.PROPERTY_TYPE.HUNGRY);
		hungerLogic.InitCommonProperty(Random.Range(10f, 20f), "ActorTips_Hungry");
		mAllCheckLogicList.Add(hungerLogic);
		
		ActorTipsPlayerPropertyCheckLogic energyLogic = new ActorTipsPlayerPropertyCheckLogic(PlayerProperty.PROPERTY_TYPE.ENERGY);
		energyLogic.InitCommonProperty(Random.Range(10f, 20f), "ActorTips_Energy");
		mAllCheckLogicList.Add(energyLogic);

		ActorTipsMaxWeightCheckLogic maxWeightLogic = new ActorTipsMaxWeightCheckLogic();
		maxWeightLogic.InitCommonProperty(Random.Range(20f, 30f), "ActorTips_Weight", 5f);
		mAllCheckLogicList.Add(maxWeightLogic);

		ActorTipsBossNearCheckLogic bossNearLogic = new ActorTipsBossNearCheckLogic();
		bossNearLogic.InitCommonProperty(Random.Range(10f, 20f), "ActorTips_BossNear", 5f);
		mAllCheckLogicList.Add(bossNearLogic);

		ActorTipsBossArrivedCheckLogic bossArrivedLogic = new ActorTipsBossArrivedCheckLogic();
		bossArrivedLogic.InitCommonProperty(float.MaxValue, "ActorTips_BossArrived", 2f);
		mAllCheckLogicList.Add(bossArrivedLogic);
	}

	private void Start()
	{
		StartCoroutine(Tick());	
	}

	/// <summary>
	/// Each pass takes 1 s, or 4 s when a tip shows (1 s wait, 2 s shown, 1 s after hiding). A new
	/// coroutine then runs the next pass.
	/// </summary>
	private IEnumerator Tick()
	{
		yield return new WaitForSeconds(1f);

		bool isNeedShow = CheckEachTipsLogic();
		if (isNeedShow)
		{
			Show();
			yield return new WaitForSeconds(2f);
			Hide();
			yield return new WaitForSeconds(1f);
		}
		
		StartCoroutine(Tick());
	}

	private void Show()
	{
		// Starts from half size so the OutBack tween to 1.2 visibly grows it.
		mTrans.localScale = new Vector3(0.5f, 0.5f, 0.57f);
		mTrans.DOScale(1.2f, 0.2f).SetEase(Ease.OutBack);
	}

	private void Hide()
	{
		mTrans.DOScale(0f, 0.2f).SetEase(Ease.InBack);
	}

	private bool CheckEachTipsLogic()
	{
		float currentTime = Time.time;
		// Stops at the first rule that fires, so later rules are not run that pass and their check
		// timers do not advance.
		foreach (ActorTipsCheckLogicBasic logic in mAllCheckLogicList)
		{
			bool isNeedShow = logic.RunCheckLogic(currentTime);
			if (isNeedShow)
			{
				mTipsTF.text = logic.GetTipsText();
				return true;
			}
		}

		return false;
	}
}
