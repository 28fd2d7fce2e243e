/*
 * Shows the tile chosen on the big map. The three-argument OnShow takes the map logic manager, the
 * target tile and the player tile, in that order. The energy and hunger cost, 5 per step, appears
 * only when the tile is not under a gray tile and a path to it exists. The confirm button is
 * disabled for gray tiles, and confirming sends the stored tile to the logic manager as a move
 * target.
 */
using UnityEngine;
using UnityEngine.UI ; 
using System.Text ; 
public class BigMapTileInfoDialog : CEDialogBasic {

	// --------- private property ------ 
	private BigMapLogicManger mLogicManger ; 
	
	private CEIntVector2 mTileIndex; 
	private CEIntVector2 mPlayerIndex;  

	// --------- views ------ 
	public CETextField msgTF  ; 
	public Button okBtn ; 
	// --------- public funcs ------ 
	public override void OnShow<T, U, V>(T _arg1, U _arg2, V _arg3)
	{
		mLogicManger = (BigMapLogicManger)(System.Object)_arg1 ; 
		 this.mTileIndex = (CEIntVector2)(System.Object)_arg2 ; 
		 this.mPlayerIndex = (CEIntVector2)(System.Object)_arg3 ; 
		 
		var isUnderGrayTile = VoManger.instance.mapVo.isUnderGrayTile(  this.mTileIndex.x , this.mTileIndex.y )  ;
		
		var sb = new StringBuilder ( )  ; 
		sb.Append("Check tile ( " + this.mTileIndex.x  + " , " + this.mTileIndex.y + " )") ; 
		if ( !isUnderGrayTile)
		{
			var pathEngine = new BigMapPathFindEngine() ; 
			// A path is searched only for tiles that are not under a gray tile, so no cost text is
			// built for those.
			var curFindResult = CEPathFind.FindPath ( this.mPlayerIndex.x ,this.mPlayerIndex.y  , this.mTileIndex.x, this.mTileIndex.y  , pathEngine)  ;
			if ( curFindResult.isHavePath)
			{ 
				sb.Append("\n");
				sb.Append("Energy : " + 5 * (curFindResult.paths.Length - 1  )  ); 
				sb.Append(" Hungry : "+ 5 * (curFindResult.paths.Length - 1  )  ); 
			}
		}
		
		this.msgTF.text = sb.ToString()  ; 
		
		this.okBtn.interactable = !isUnderGrayTile ; 
	} 
	
	public override void OnShow<T, U>(T _arg1, U _arg2)
	{
		 
	}
	
	public void OnClickConfirmBtn()
	{
		mLogicManger.GUIConfirmMoveToTile( this.mTileIndex )  ; 
		
		this.Close() ; 
	} 
}
