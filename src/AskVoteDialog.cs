/*
 * Dialog whose button opens a store page in the system browser and then closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI ; 
public class AskVoteDialog : CEDialogBasic {

 
	public void OnClickGoVoteBtn()
	{
		Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID");
		this.Close()  ;  
	}
}
