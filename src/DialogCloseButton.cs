/*
 * Button handler that closes the dialog it is assigned to, and does nothing when no dialog is
 * assigned.
 */
using UnityEngine;

public class DialogCloseButton : MonoBehaviour {

	public CEDialogBasic dialog ; 
	

	public void OnClickBtn()
	{
		if ( dialog != null)
		{
			this.dialog.Close() ; 
		}
	}
}
