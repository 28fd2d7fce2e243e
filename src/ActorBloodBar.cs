/*
 * Drives an actor's sprite health bar: Initialize only sets the fill scale, while Show makes the
 * bar visible, sets the fill and its colour, and restarts a display timer. Update checks that
 * timer each frame and, once SHOW_TIME has passed since the last Show, DoHideLogic fades both
 * sprites out. A Show that arrives during a fade kills both fade tweens first, so repeated hits
 * keep the bar up.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 角色血条
/// </summary>
public class ActorBloodBar : MonoBehaviour
{
	private const float PROGRESS_BAR_CHANGE_TIME = 0.1f; //血条减少动画时间
	private const float PROGRESS_BAR_HIDE_TIME = 0.2f; //血条隐藏动画时间
	private const float SHOW_TIME = 0.8f; //血条展示时间


	public SpriteRenderer bg;
	public SpriteRenderer progress;

	private Tweener mCurrentHideTweenBg; //当前血条隐藏动画background
	private Tweener mCurrentHideTweenProgress; //当前血条隐藏动画渐变

	private bool mIsDuringShow; //是否处于血条显示状态
	private float mShowStarTime; //开始显示血条的时间

	void Start()
	{
		bg.gameObject.SetActive(false);
		progress.gameObject.SetActive(false);
	}

	void Update()
	{
		if(mIsDuringShow && Time.time - mShowStarTime >= SHOW_TIME)
		{
			DoHideLogic();
		}

	}

	/// <summary>
	/// Sets the fill without showing or recolouring the bar: negative values clamp to 0, and 45 of
	/// 100 gives an x scale of 0.45.
	/// </summary>
	public void Initialize(int _now, int _max)
	{
		_now = Mathf.Max(_now,0);
		progress.transform.localScale = new Vector3((float)_now / _max, 1, 1);
	}

	public void Show(int _now, int _max)
	{
		_now = Mathf.Max(_now,0);

		if (mCurrentHideTweenBg != null)
		{
			// Kill(false) stops the fade without completing it, so its OnComplete never runs.
			mCurrentHideTweenBg.Kill(false);
			mCurrentHideTweenBg = null;
		}

		if (mCurrentHideTweenProgress != null)
		{
			mCurrentHideTweenProgress.Kill(false);
			mCurrentHideTweenProgress = null;
		}

		mIsDuringShow = true;
		bg.gameObject.SetActive(true);
		// Resets the alpha a previous fade left at 0; the progress sprite gets its alpha back when
		// its colour is rewritten below.
		bg.color = Color.white;
		progress.gameObject.SetActive(true);
		DoRefreshProgressColor();

		float startProgress = (float) _now/ _max;
		progress.transform.localScale = new Vector3(startProgress,1,1);
		// The colour is read from the scale, so it is refreshed after the new scale is set.
		DoRefreshProgressColor();

		// Each Show restarts the 0.8 second window that Update measures.
		mShowStarTime = Time.time;
	}

	void DoHideLogic()
	{
		// Clearing the flag first makes Update start the fades only once per Show.
		mIsDuringShow = false;

		mCurrentHideTweenBg = bg.DOFade(0, PROGRESS_BAR_HIDE_TIME).OnComplete(()=>
		{
			mCurrentHideTweenBg = null;
		});

		mCurrentHideTweenProgress = progress.DOFade(0, PROGRESS_BAR_HIDE_TIME).OnComplete(() =>
		{
			mCurrentHideTweenProgress = null;
		});
	}

	void DoRefreshProgressColor()
	{
		Color color = DurableProgress.GREEN_COLOR;
		float value = progress.transform.localScale.x;
		// Red is checked first, so a fill at or below both thresholds is red.
		if(value <= DurableProgress.RED_PERCENT)
		{
			color = DurableProgress.RED_COLOR;
		}
		else if(value <= DurableProgress.YELLOW_PERCENT)
		{
			color = DurableProgress.YELLOW_COLOR;
		}
		else
		{
			color = DurableProgress.GREEN_COLOR;
		}

		progress.color = color;
	}

}
