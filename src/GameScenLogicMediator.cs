/*
 * Handles the move-safe-house request. It clears the safe-house flag on every building in the map,
 * sets it on the building currently entered, then broadcasts that the flag changed.
 */
using UnityEngine;

public class GameScenLogicMediator : CEMediatorBasic 
{
	public GameScenLogicMediator()
	{
	}
	
	public override void RegisterEvent()
	{
		CopyEngineFacade.NOTIFY.AddListener("notify::CallToMoveSafeHouse", OnReceiveMoveSafeHouse);
	}
	
	private void OnReceiveMoveSafeHouse()
	{
		VoManger.instance.mapVo.allBuildingVoList.ForEach((BuildingVo vo)=>{vo.isSetAsSafeHouse = false;});
		VoManger.instance.mapVo.currentEnterBuildVo.isSetAsSafeHouse = true;
		
		CopyEngineFacade.NOTIFY.Broadcast("nofiy::BuilidingVoSafeHouseChange");
	}
}
