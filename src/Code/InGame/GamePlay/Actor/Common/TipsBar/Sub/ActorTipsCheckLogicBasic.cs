/*
 * Shared timing for tip rules. RunCheckLogic asks the subclass's IsCanShow only once both the show
 * gap and the check gap have passed. InitCommonProperty must run first; it seeds both times with
 * float.MinValue, so the first call passes both gaps. A false answer still restarts the check gap.
 */
using UnityEngine;

namespace Code.InGame.GamePlay.Actor.Common.TipsBar.Sub
{
	public abstract class ActorTipsCheckLogicBasic
	{
		private float	mShowGapTime;
		private string 	mI18NKey;
		private float	mLastShowTime;
		private float	mCheckGapTime;
		private float	mLastCheckTime;

		protected ActorTipsCheckLogicBasic()
		{
			
		}

		public void InitCommonProperty(float _showGapTime, string _i18nKey, float _checkGapTime = 1f)
		{
			mLastShowTime          = float.MinValue;
			mLastCheckTime         = float.MinValue;
			mI18NKey               = _i18nKey;
			mShowGapTime           = _showGapTime;
			mCheckGapTime          = _checkGapTime;
		}

		public bool RunCheckLogic(float _nowTime)
		{
			if (_nowTime - mLastShowTime < mShowGapTime)
			{
				return false;
			}

			if (_nowTime - mLastCheckTime < mCheckGapTime)
			{
				return false;
			}

			mLastCheckTime = _nowTime;

			if (IsCanShow() == false)
			{
				return false;
			}
			
			mLastShowTime = _nowTime;
			return true;
		}

		public string GetTipsText()
		{
			// The int range gives 0, 1 or 2, so a key like ActorTips_Blood becomes
			// ActorTips_Blood_0 through _2.
			return CopyEngineFacade.I18N.GetText(mI18NKey + "_" + Random.Range(0, 3));
		}

		protected abstract bool IsCanShow();
	}
}
