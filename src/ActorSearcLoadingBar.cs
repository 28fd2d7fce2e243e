/*
 * Shows a search progress bar while enabled: the start event fills the bar's x scale from 0 to 1
 * over SEARCH_TIME seconds and then hides it, and the quit event hides it at once.
 */
using BehaviorDesigner.Runtime;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 搜寻地点动作目标
/// </summary>
public class ActorSearcLoadingBar : MonoBehaviour
{
	//loading计时时间
	private const float SEARCH_TIME = 2;

	private GameObject mBgGo;
	private Transform mProgressTrans;

	void Start () {
		mBgGo = transform.Find("Bg").gameObject;
		mProgressTrans = transform.Find("Progress");
		Hide();
	}
	
	void OnEnable()
	{
		CopyEngineFacade.NOTIFY.AddListener(BDConfig.EVENT.START_PLAY_SEARCH_LOADING.ToString(),Show);
		CopyEngineFacade.NOTIFY.AddListener(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(),Hide);
	}
	
	//物体会行为树中移除的时候
	void OnDisable()
	{
		 CopyEngineFacade.NOTIFY.RemoveListener(BDConfig.EVENT.START_PLAY_SEARCH_LOADING.ToString(),Show);
		 CopyEngineFacade.NOTIFY.RemoveListener(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(),Hide);
	}

	void Show()
	{
		mBgGo.SetActive(true);
		// Killing the running scale tween first makes a repeated start event restart the fill from
		// 0 instead of running two tweens.
		DOTween.Kill(mProgressTrans);
		mProgressTrans.gameObject.SetActive(true);
		mProgressTrans.localScale = new Vector3(0,1,1);
		mProgressTrans.DOScaleX(1,SEARCH_TIME).OnComplete(Hide);
	}

	void Hide()
	{
		DOTween.Kill(mProgressTrans);
		mBgGo.SetActive(false);
		mProgressTrans.gameObject.SetActive(false);

	}
}
