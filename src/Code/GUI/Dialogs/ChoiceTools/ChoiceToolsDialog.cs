/*
 * Builds one cell per meta item that is flagged for the preparation screen, sorts the cells by
 * their sort order and moves their transforms to match. While the dialog is shown, it listens for
 * the out-of-game data change notification and refreshes every cell. Initialize must run before
 * OnShow, because Refresh walks the cell list that Initialize creates.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Code.GUI.Dialogs.ChoiceTools
{
	public class ChoiceToolsDialog : CEDialogBasic
	{
		public Transform listRootTrans ; 
		private List<ChoiceToolsListCellRender> mAllCellRenderList ; 
		public GameObject CellRenderPrefab  ; 
		public override void Initialize ()
		{
			mAllCellRenderList = new List<ChoiceToolsListCellRender>()  ;
            var metaItemList = MetaItemConfig.instance.GetMetaItemList();
            foreach (var item in metaItemList)
            {
                // A flag value of 0 keeps the item off this list, and any other value shows it.
                if (item.isShowInPrepare == 0)
                {
                    continue;
                }

                var newItem = Object.Instantiate<GameObject>(this.CellRenderPrefab, listRootTrans);
                var cellRender = newItem.GetComponent<ChoiceToolsListCellRender>();
                cellRender.Initialize(item);
                mAllCellRenderList.Add(cellRender);
            }
            SortCellRenderByOrder(); 
		}
		
		private void SortCellRenderByOrder()
		{
			mAllCellRenderList.Sort( ( _a , _b ) => _a.GetSortOder().CompareTo( _b.GetSortOder ()))  ;
			for(int i = 0 ; i < mAllCellRenderList.Count ;i++)
			{
				var child = mAllCellRenderList[i].transform  ;
				// Setting the sibling index makes the child order under the list root follow the
				// sorted order, so the layout shows the cells in that order.
				child.SetSiblingIndex( i)  ; 
				
			}
	
		}
  
		
		public override void OnShow ()
		{
			// The listener is removed again in OnHide, and the direct Refresh makes the cells
			// current as soon as the dialog opens, before any change notification arrives.
			CopyEngineFacade.NOTIFY.AddListener ( "notify::OutGameAppVoChange", this.Refresh)  ;
			this.Refresh()  ; 
		}

		public override void OnHide ()
		{
			CopyEngineFacade.NOTIFY.RemoveListener ( "notify::OutGameAppVoChange", this.Refresh)  ;
		}
		
		private void Refresh()
		{
			mAllCellRenderList.ForEach ( x => x.Refresh())  ;
			
		} 
	}
}
