/*
 * Tip rule armed by a notification carrying a remaining step count of 10 or less. IsCanShow
 * consumes the flag, so each arming gives one tip.
 */
namespace Code.InGame.GamePlay.Actor.Common.TipsBar.Sub
{
	public class ActorTipsBossNearCheckLogic : ActorTipsCheckLogicBasic
	{
		private const int WARINIG_UNDER_ROUND 	= 10;
		private bool mIsNear;

		public ActorTipsBossNearCheckLogic()
		{
			CopyEngineFacade.NOTIFY.AddListener<int>("notfy:bmdpis", OnReceiveBossMoveNotify);
		}

		protected override bool IsCanShow()
		{
			if (mIsNear == false)
			{
				return false;
			}

			mIsNear = false;
			return true;
		}

		private void OnReceiveBossMoveNotify(int _reaminStep)
		{
			if (_reaminStep <= WARINIG_UNDER_ROUND)
			{
				mIsNear = true;	
			}
		}
	}
}
