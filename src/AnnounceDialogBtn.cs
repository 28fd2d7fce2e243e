/*
 * Button handler that asks CEDialogManger's shared instance to show AnnounceDialog.
 */
using UnityEngine;

public class AnnounceDialogBtn : MonoBehaviour {
    public void OnClickAnnounceDialog()
    {
        CEDialogManger.instance.PopDialog("AnnounceDialog");
    }
	
}
