/*
 * A covering sprite over a room that is lifted when a door opens inside or beside it. The hidden
 * flag is saved in its record, so a revisit destroys the cover at once.
 */
using UnityEngine;
using DG.Tweening;

public class SceneBlackCover : ScenePassiveCreateStuffBasic
{
	public SceneBlackCover()
	{
	}
	protected override BuildingStuffVoBasic CreateNewVo()
	{
		return new BlackCoverVo();
	}
	
	protected override void Initialize(bool _isFirstTimeCreate)
	{
		BlackCoverVo vo = (BlackCoverVo)mVo;
		if(vo.isHide)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Transform childTrans = this.transform.GetChild(0);
			childTrans.gameObject.SetActive(true);
			// Only a cover that is still shown listens, and OnDestroy drops the listener.
			CopyEngineFacade.NOTIFY.AddListener<Vector3>("notify::OpenRoomDoor", OnReceiveDoorOpen);
		}
		
	}
	
	private void OnDestroy()
	{
		CopyEngineFacade.NOTIFY.RemoveListener<Vector3>("notify::OpenRoomDoor", OnReceiveDoorOpen);
	}
	
	private void OnReceiveDoorOpen(Vector3 _doorPosV3)
	{
		Collider2D collider = this.GetComponent<Collider2D>();
		Bounds bounds = collider.bounds;
		bool isConatin = false;
		if(bounds.Contains(_doorPosV3))
		{
			isConatin = true;
		}
		else if(Mathf.Abs(bounds.min.y - _doorPosV3.y) <= 1f)
		{
			if( (Mathf.Abs(bounds.min.x - _doorPosV3.x) <= 1f) 
			  || (Mathf.Abs(bounds.max.x - _doorPosV3.x) <= 1f) )
			{
				isConatin = true;
			}
		}
		if(isConatin)
		{
			BlackCoverVo vo = (BlackCoverVo)mVo;
			vo.isHide = true;
			RemoveBlackCover();
		}
		
	}
	
	private void RemoveBlackCover()
	{
		Transform childTrans = this.transform.GetChild(0);
		var childSpRender = childTrans.GetComponent<SpriteRenderer>();
		childSpRender.DOFade(0, 0.3f).OnComplete(()=>{Destroy(this.gameObject);});
	}
}
