/*
 * Tip rule that fires when the bag's total weight reaches or passes the player's max weight
 * (truncated to int), except inside a building flagged isSetAsSafeHouse.
 */
using Code.InGame.GamePlay.Actor.Common.TipsBar.Sub;

public class ActorTipsMaxWeightCheckLogic : ActorTipsCheckLogicBasic
{
	public ActorTipsMaxWeightCheckLogic()
	{

	}

	protected override bool IsCanShow()
	{
		if (VoManger.instance.mapVo.currentEnterBuildVo.isSetAsSafeHouse)
		{
			return false;
		}

		int remainWeightValue = (int)VoManger.instance.playerVo.property.maxWeight - VoManger.instance.playerVo.GetBagItemTotalWeight();
		return remainWeightValue <= 0;
	}
}
