/*
 * Keeps the map logic manager passed to OnShow and, when hidden, calls its boss-chase
 * confirmation, so OnShow must run before OnHide.
 */
using UnityEngine;


namespace Code.GUI.Dialogs.BigMap.StartStreetFight
{
	public class StartStreetFightDialog : CEDialogBasic
	{
		private BigMapLogicManger mLogicManger ;
		
		public override void OnShow<T>(T _arg1)
		{
			mLogicManger = (BigMapLogicManger)(System.Object) _arg1 ; 
		}
		
		
		public override void OnHide()
		{
			// send start chase message
			mLogicManger.GUIConfirmBossChaseOnPlayer() ; 
		}
	}	
}
