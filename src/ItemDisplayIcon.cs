/*
 * Shows an item sprite loaded from the item image folder by meta ID and hides its own game object
 * when the ID is null. A click opens the item info dialog with the cached ID and no item vo, but
 * only while an ID is set.
 */
using UnityEngine;
using UnityEngine.UI ; 


public class ItemDisplayIcon : MonoBehaviour
{
    private string mCurrentItemID ; 

	//  ---------- Views -----------
	public Image Icon ; 
	
	public void Refresh( string _metaID)
	{
        this.mCurrentItemID = _metaID ;
        if (this.mCurrentItemID != null) {
            this.gameObject.SetActive(true);
            Icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + this.mCurrentItemID);
            Icon.SetNativeSize();
        } else {
            this.gameObject.SetActive(false);
        }
	}
 
	public void OnClickPopCanNotUseItemInfoDialog()
	{
		if ( mCurrentItemID != null)
		{
			CEDialogManger.instance.PopDialog<string , ItemVo>( "ItemInfoDialog"   , mCurrentItemID  , null) ; 
		}
 
	} 
}
