/*
 * Keeps the map logic manager passed to OnShow and, when the dialog is hidden, tells it to start
 * the boss chase.
 */
using UnityEngine;
public class BossChaseOnDialog : CEDialogBasic {
	 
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
