/*
 * Fills the global VoManger with fake player, game, map and current-building data for development.
 * The filling runs at most once, guarded by the shared DEV_IS_ALREADY_INIT flag, either from Awake
 * when the auto flag is set or through the static FillData. FillData uses the instance stored in
 * Awake, so an Awake must run first. FillCurrentBuildingVo writes into the map vo, so it has to
 * run after FillMapVo has replaced that vo.
 */
using UnityEngine;
using System.Collections.Generic; 
public class FillVoMangerWithFakeData :MonoBehaviour {

	static FillVoMangerWithFakeData instance ; 
	public bool isAutoFillFakeData = true  ;
	public static  void FillData()
	{
		// instance is set only in Awake, so calling this earlier throws a NullReferenceException.
		instance.DoFillData();	
		
	}
 
	void Awake()
	{
		instance = this ;
		if (isAutoFillFakeData)
		{
			DoFillData();	
		}
	}
 

	void DoFillData()
	{
		if ( !VoManger.DEV_IS_ALREADY_INIT)
		{
			Debug.Log("DEV::  Fill fake vo data") ; 
			// The flag is set before filling, so a later call or a second component adds nothing
			// more, such as duplicate bag items.
			VoManger.DEV_IS_ALREADY_INIT = true ; 
			FillPlayerVo(); 
			FillGameVo() ; 
			FillMapVo() ; 
			FillCurrentBuildingVo();
		}
	}
		
	void FillGameVo()
	{
		var gameVo = VoManger.instance.gameVo ; 
		gameVo.date.secondFromStart =   1058400  ;
		gameVo.date.Recalculate()  ;
		
		var bagList = VoManger.instance.playerVo.bagList  ;
	}

	void FillMapVo()
	{
		GenerateMapVoHelper mapHelper = new GenerateMapVoHelper(); 
		// The whole map vo is replaced, which drops whatever the previous map vo held, including
		// its current building.
		VoManger.instance.mapVo =  mapHelper.GenerateMapVo( 3  ,2  ); 
	}
	
	 
	
	void FillCurrentBuildingVo()
	{
		var buildingVo = new BuildingVo()  ;
		buildingVo.metaBuildingType = "Street" ;
		// This depends on the map vo created by FillMapVo, which is why it runs last.
		VoManger.instance.mapVo.currentEnterBuildVo = buildingVo ; 
	}
	
	void PushFakeItemVo( string _metaID , int _num , List<ItemVo> _list)
	{
		var newVo = ItemVo.GetNewOne (  _metaID)  ;
		newVo.num = _num ; 
		// Every fake item gets durability 10, whatever its count.
		newVo.durability = 10 ; 
		_list.Add ( newVo)  ; 
	}

	// ---------------------------------------
	void FillPlayerVo()
	{
		FillBagList()  ;	
		FillPlayerProperty()  ;
	}
	void FillPlayerProperty()
	{
		var property = VoManger.instance.playerVo.property ; 
		// The chained assignment sets current, base maximum and maximum to the same value, so the
		// player starts full.
		property.currentBlood = property.baseMaxBlood = property.maxBlood = 200 ; 
		property.currentEnergy =  property.baseMaxEnergy = property.maxEnergy= 300 ; 
		property.currentHungry = property.baseMaxHungry = property.maxHungry = 300 ; 
		property.baseMaxWeight = property.maxWeight = 100 ; 
	} 
	
	
	void FillBagList()
	{
		var bagList = VoManger.instance.playerVo.bagList  ;
		PushFakeItemVo ( "Item4001" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4002" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4003" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4004" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4005" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4006" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item4012" , 1 ,  bagList) ;
		PushFakeItemVo ( "Item1016" , 50 , bagList) ; 
		PushFakeItemVo ( "Item1017" , 50 , bagList) ;
		PushFakeItemVo ( "Item6003" , 10 , bagList) ; 
	}
	
	
		
}
