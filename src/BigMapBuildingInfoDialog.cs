/*
 * Shows details for one building on the big map: its name, description and large icon come from
 * the building's meta entry. A path from the player to the building gives the travel time and the
 * energy and hunger costs. OnShow must receive the map logic manager first and the building vo
 * second, because the rest of the dialog reads both fields. The bottom label depends on the
 * building type, and only normal buildings fill the drop-item icons. Clicking go sends the
 * building's tile to the logic manager as a move target and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI ;  

public class BigMapBuildingInfoDialog : CEDialogBasic 
{
	private BigMapLogicManger mLogicManger ; 
	private BuildingVo mBuildingVo ; 
	 
	public CETextField buildingNameTF ; 
	public CETextField buildingDescTF ; 
	
 
	public CETextField reachTimeTF; 
	public CETextField hungryCostTF ; 
	public CETextField energyCostTF ; 
	public CETextField finishPercentTF ; 
	public ItemDisplayIcon[] allIconArray ; 
	public Image buildingBigIcon ; 
	public Button goBtn;  
	
	public override void OnShow<T, U>(T _arg1, U _arg2)
	{
		
		// The generic arguments are cast through object because a type parameter cannot be cast to
		// a class directly; an argument of the wrong type throws InvalidCastException here.
		mLogicManger = (BigMapLogicManger)(System.Object) _arg1  ;
		mBuildingVo = (BuildingVo)(System.Object) _arg2  ; 
		
 
		RefreshInfo()  ;
		
	}
	

	void RefreshInfo()
	{
		var meta = MetaSceneGenerate.instance.GetBuildingInfoByID(mBuildingVo.metaBuildingType)  ; 
		 buildingNameTF.text = CopyEngineFacade.I18N.GetText( meta.ID + "_Name")  ; 
		 buildingDescTF.text = CopyEngineFacade.I18N.GetText(meta.ID + "_Desc")  ;  
		 buildingBigIcon.sprite =CopyEngineFacade.RES.GetRes<Sprite>( "Img/BigMap/BuildingBigIcon/"+ meta.bigIcon)  ; 

	 
		var player = VoManger.instance.mapVo.player  ;
		var pathFinResult = CEPathFind.FindPath ( player.x ,player.y  , this.mBuildingVo.x , this.mBuildingVo.y , new BigMapPathFindEngine( ))  ;
		// The path holds both the start and the end tile, so the step count is Length - 1, and
		// each step costs one hour plus 5 energy and 5 hunger; a 4-tile path gives 3 hours, 15
		// energy and 15 hunger.
		var reachTime = (pathFinResult.paths.Length - 1 )  ;
		var energyCost = 5 * (pathFinResult.paths.Length - 1 )  ;
		var hungryCost = 5 * (pathFinResult.paths.Length - 1 )  ;
		var myProperty = VoManger.instance.playerVo.property   ; 
		// A cost the player cannot cover is wrapped in red rich-text tags; with 10 current hunger
		// and a cost of 15 the label reads red "-15", and with 20 it reads plain "-15".
		this.hungryCostTF.text =  ( myProperty.currentHungry >= hungryCost )? "-" + hungryCost : "<color=red>-" + hungryCost + "</color>"  ; 
		this.energyCostTF.text = ( myProperty.currentEnergy >= energyCost  )? "-" + energyCost : "<color=red>-" + energyCost + "</color>"  ; 
		
		this.reachTimeTF.text = reachTime + CopyEngineFacade.I18N.GetText( "Common_Hour")  ;
		
		// the target tile is [gray tile] then button should be disabled ; 
		this.goBtn.interactable = !VoManger.instance.mapVo.isUnderGrayTile( mBuildingVo.x , mBuildingVo.y )  ; 
		
		
		if (meta.buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.SAFE_HOUSE )
		{
			this.finishPercentTF.text =  ( mBuildingVo.isSetAsSafeHouse )? CopyEngineFacade.I18N.GetText("Dialog_BuildingInfo_05" ): CopyEngineFacade.I18N.GetText("Dialog_BuildingInfo_04" )  ; 
		}else if ( meta.buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.NPC_BUILDING)
		{
			this.finishPercentTF.text = string.Empty ;
		}else
		{
			// Normal building
			RefreshNormalBuilding( meta)  ; 
		}
	}
	
	void RefreshNormalBuilding( MetaSceneGenerateBuildingInfo _meta )
	{
		var labelFormat = CopyEngineFacade.I18N.GetText("Dialog_BuildingInfo_02")  ; 
		// A fully discovered building shows a green "100%", and any other rate is inserted as
		// plain text, so 40 becomes "40%" in the localized format.
		this.finishPercentTF.text = (mBuildingVo.discoveredRate == 100 )? string.Format ( labelFormat ,  "<color=green>100%</color>" ): string.Format ( labelFormat , mBuildingVo.discoveredRate + "%" )  ; 
		
		for (int i = 0 ; i < this.allIconArray.Length  ; i++)
		{
			// Icon slots past the end of the drop list get null, and ItemDisplayIcon.Refresh hides
			// a slot when its ID is null.
			string metaID = (i < _meta.dropItemList.Length )?_meta.dropItemList[i] : null  ; 
			this.allIconArray[i].Refresh ( metaID)  ; 
		}
	}

 
	public void OnClickGoBtn()
	{
		mLogicManger.GUIConfirmMoveToTile(  new CEIntVector2( mBuildingVo.x , mBuildingVo.y)  )  ;
		this.Close() ; 
	}
		
	 
}
