/*
 * Static helpers set up an icon for equipment or weapon slots, usable items, inventory stacks and
 * crafting costs. Each one switches the item image, the count label and the plus symbol on or off.
 * A null item shows an empty slot with the plus symbol. SetIconByMetaID caches the current ID, so
 * the sprite is loaded again only when the ID changes.
 */
using UnityEngine;
using UnityEngine.UI ; 


public class ItemIcon : MonoBehaviour
{
	//  ---------- Private Properties -----------
	private string mCurrentItemID ; 
	
	public static void DisplayAsEquipmentIcon( ItemIcon _icon , string _metaID)
	{
		
		// Equipment and weapon slots never show a count, so the label is hidden first in both
		// branches.
		_icon.label.gameObject.SetActive ( false) ; 
		if ( _metaID != null)
		{
			_icon.SetIconByMetaID ( _metaID)  ;
			_icon.symbolPlus.gameObject.SetActive ( false)  ;
		}else{
			_icon.icon.gameObject.SetActive ( false)  ;
			_icon.symbolPlus.gameObject.SetActive ( true)  ;
		}
 		
	}
	
	public static void DisplayAsWeaponIcon( ItemIcon _icon , string _metaID)
	{
		DisplayAsEquipmentIcon ( _icon , _metaID)  ;
	}

	public static void DisplayAsUseableIcon(ItemIcon _icon , ItemVo _vo)
	{
		if ( _vo != null)
		{
			_icon.SetIconByMetaID( _vo.metaID)  ;
			// The vo's count is cast to int before it is passed to the label.
			_icon.SetItemNum( (int)_vo.num) ;
			_icon.symbolPlus.gameObject.SetActive ( false) ; 
		}else{
			_icon.icon.gameObject.SetActive ( false) ; 
			_icon.symbolPlus.gameObject.SetActive ( true) ;
			
			_icon.label.gameObject.SetActive ( false) ;
		}

	}
	
	public static void DisplayAsInventoryIcon(ItemIcon _icon , string _metaID , int _num)
	{
		
		_icon.SetIconByMetaID ( _metaID) ; 
		_icon.SetItemNum ( _num) ; 
		
		_icon.symbolPlus.gameObject.SetActive ( false)  ;
	}

	public static void DisplayAsItemCostIcon( ItemIcon _icon , string _metaID , int _haveNum , int _needNum)
	{
		_icon.SetIconByMetaID ( _metaID)  ;
		_icon.SetItemNumWithCostForamt ( _haveNum , _needNum) ; 
		_icon.symbolPlus.gameObject.SetActive ( false) ; 
	} 

	//  ---------- Views -----------
	public Image icon ; 
	public Image symbolPlus ; 
	
	public Sprite bgRed ; 
	public Sprite bgGreen ; 
	public Sprite bgGray ; 
	public Image bg ; 
	
	
	public CETextField label ; 
	
	
	//  ---------- Public Functions -----------
	public void SetIconByMetaID( string _metaID)
	{
		// The sprite is loaded only for a new, non-null ID; a null ID keeps the previous sprite
		// and still turns the icon on.
		if ( this.mCurrentItemID != _metaID && _metaID != null)
		{
			// refresh new icon 
			this.mCurrentItemID = _metaID ; 
			
			this.icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>( "Img/Item/" + _metaID ) ; 
			
			this.icon.SetNativeSize() ; 
		}
		
		this.icon.gameObject.SetActive( true)  ; 
	}
	
	public void SetItemNum( int _num)
	{
		this.label.gameObject.SetActive ( true) ; 
		this.label.text=  string.Empty + _num ; 
		
	}
		
	public void SetItemNumWithCostForamt( int _haveNum , int _needNum)
	{
		// Having enough shows "5/3" for 5 owned and 3 needed, while 2 owned gives
		// "<color=red>2</color>/3", with only the owned count shown in red.
		var itemHaveEnough = (_haveNum >= _needNum )  ;
		var labelText = string.Empty ;
		if (itemHaveEnough)
		{
			labelText = _haveNum + "/" + _needNum ; 
		}else
		{
			labelText = "<color=red>" + _haveNum + "</color>" + "/" + _needNum ;
		}
		this.label.gameObject.SetActive ( true) ; 
		this.label.text=  labelText ;
		
	}
	
	public void OnClickPopCanNotUseItemInfoDialog()
	{
		if ( mCurrentItemID != null)
		{
			// The ID comes from the last SetIconByMetaID call, so no dialog opens until an icon
			// has been set.
			CEDialogManger.instance.PopDialog<string , ItemVo>( "ItemInfoDialog"   , mCurrentItemID  , null) ; 
		}
		
	} 
}
