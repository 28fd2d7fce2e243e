/*
 * Base list component that turns item vos into cell renderers. Subclasses supply the vos through
 * GetSourceItemVoList and may set extra cell properties in SetCellRenderProperty. Refresh hides
 * the old cells and splits each vo into stacks no larger than its meta stack size, with one pooled
 * cell per stack. It then sorts the cells and sets their sibling order to match.
 */
using UnityEngine;
using System.Collections.Generic ; 
public class ItemListCpBasic : CEDialogComponent {
	
	protected List<ItemCellRenderBasic> mAllItemCellRenderList ;
	public GameObject CellRenderPrefab ;
	public GameObject listRootGo ; 
	
	protected virtual List<ItemVo> GetSourceItemVoList()
	{
		// Refresh enumerates this result, so every subclass used with Refresh must override it to
		// return a list.
		return null  ;
	}

	public void Refresh()
	{
		if (mAllItemCellRenderList == null)
		{
			mAllItemCellRenderList = new List<ItemCellRenderBasic>()  ;
		}
		RecyleOldCellRender()  ;

		var voList = GetSourceItemVoList()  ; 
		foreach ( var item in voList)
		{
			DoPushCellRenderByVo( item)  ; 
		}
		
		SortCellRender()  ; 
	} 
	
	private void SortCellRender()
	{
		mAllItemCellRenderList.Sort ( delegate (ItemCellRenderBasic _a , ItemCellRenderBasic _b) { 
			var metaItemA = MetaItemConfig.instance.GetMetaItemByID( _a.metaID)  ; 
			var metaItemB = MetaItemConfig.instance.GetMetaItemByID( _b.metaID)  ; 
			
			// When exactly one of the two is worn, the worn one sorts first.
			if ( ( _a.isWear && !_b.isWear ) || (!_a.isWear && _b.isWear) )
			{
				return ( _a.isWear)?-1:1 ; 
			}
			if ( metaItemA.ID  == metaItemB.ID)
			{
				
				// sort by num 
				if ( _a.num == _b.num)
				{ return 0 ; 
				}
				// Stacks of the same item sort larger count first.
				return ( ( _a.num > _b.num ) ?-1:1 )  ; 
				
			}else 
			{
				// B is compared to A, so a higher sortOrder comes first; an item with order 5 is
				// placed before one with order 2.
				return metaItemB.sortOrder.CompareTo( metaItemA.sortOrder ) ; 
			}
			
		}) ; 
	
		for (int i = 0 ; i < mAllItemCellRenderList.Count ; i++)
		{
			mAllItemCellRenderList[i].transform.SetSiblingIndex(  i )  ; 
		}
	}
 	
	private void DoPushCellRenderByVo( ItemVo _vo)
	{
		var metaData = MetaItemConfig.instance.GetMetaItemByID ( _vo.metaID)  ; 
		var itemNum = _vo.num ; 
		
		// A vo is split into stacks; with 25 items and a stack size of 10, this creates cells of
		// 10, 10 and 5.
		while( itemNum > 0 )
		{
			var createNum = Mathf.Min( (int)itemNum , metaData.stack) ;  
			
			var newItem = GeneralUtils.CECloneFromPool ( CellRenderPrefab)  ; 
			newItem.transform.SetParent ( listRootGo.transform) ;
			// The scale is reset to one after reparenting, so the cell ends up at its normal size
			// under the list root.
			newItem.transform.localScale = Vector3.one ; 
			
			var item = newItem.GetComponent< ItemCellRenderBasic>()  ; 
			item.metaID =  metaData.ID;
			item.num = createNum ; 
			item.isWear = _vo.isWear ; 
			item.vo = _vo ; 
			item.durability = _vo.durability ; 
			
			// This runs before Refresh, so the properties a subclass sets are already in place
			// when the cell draws itself.
			SetCellRenderProperty(item) ; 
			
			item.Refresh() ; 
			
			mAllItemCellRenderList.Add ( item)  ; 
			
			
			// The stack just created is subtracted, and the loop ends once the remaining count
			// reaches zero or below.
			itemNum = ( CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)( (int)itemNum - createNum) ; 
		}
	
	
	
	}  

	protected virtual void SetCellRenderProperty( ItemCellRenderBasic _cellRender)
	{
		// overwrite in sub class set specif property 
	} 
	
	// ------------------ 
	private void RecyleOldCellRender( )   
	{
		// Old cells are only deactivated, not destroyed, and the list is emptied so the rebuild
		// starts from nothing.
		mAllItemCellRenderList.ForEach ( item => item.gameObject.SetActive ( false))     ; 
		mAllItemCellRenderList.Clear()  ; 
	} 
}
