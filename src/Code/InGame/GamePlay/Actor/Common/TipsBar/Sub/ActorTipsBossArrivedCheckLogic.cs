/*
 * Tip rule that stays off until its notification arrives, then reports true on every check. The
 * listener removes itself after that first notification.
 */
namespace Code.InGame.GamePlay.Actor.Common.TipsBar.Sub
{
	public class ActorTipsBossArrivedCheckLogic : ActorTipsCheckLogicBasic
	{
		private bool mIsBossArrived;

		public ActorTipsBossArrivedCheckLogic()
		{
			CopyEngineFacade.NOTIFY.AddListener("notfy:baaps", OnReceiveBossArrivedNotify);
		}

		protected override bool IsCanShow()
		{
			return mIsBossArrived;
		}

		private void OnReceiveBossArrivedNotify()
		{
			mIsBossArrived = true;
			CopyEngineFacade.NOTIFY.RemoveListener("notfy:baaps", OnReceiveBossArrivedNotify);
		}
	}
}
