/*
 * Tip rule that fires when the chosen player property is at or below 30% of its max. Example: max
 * 15 gives a threshold of 4.5, so 4 fires and 5 does not.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Code.InGame.GamePlay.Actor.Common.TipsBar.Sub
{
	public class ActorTipsPlayerPropertyCheckLogic : ActorTipsCheckLogicBasic
	{
		private const float 					UNDER_MAX_VALUE_PERCENT 	= 0.3f;
		private readonly PlayerProperty.PROPERTY_TYPE mType;

		public ActorTipsPlayerPropertyCheckLogic(PlayerProperty.PROPERTY_TYPE _type)
		{
			mType = _type;
		}

		protected override bool IsCanShow()
		{
			PlayerProperty  property    = VoManger.instance.playerVo.property;
			ObscuredInt     currentValue= property.GetCurrentValue(mType);
			ObscuredInt     maxValue    = property.GetMaxValue(mType);
			
			return (int)currentValue <= (int)maxValue * UNDER_MAX_VALUE_PERCENT;
		}
	}
}
