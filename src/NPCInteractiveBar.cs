/*
 * Shows an NPC's action popup: Initialize stores the vo and hides Root, and Show reveals Root and
 * listens for floor taps, which close it. The attack button closes the popup and opens a confirm
 * dialog whose confirmation broadcasts ConfirmToAttackNPC with the vo. The trade button opens the
 * trade dialog with the vo.
 */
using Code.Data.Vo.Building.Stuff;
using UnityEngine;

public class NPCInteractiveBar : MonoBehaviour
{
	private GameObject mRoot;
	private NPCActorVo mVo;

	public void Initialize( NPCActorVo _vo) {
		mVo = _vo;
		mRoot = transform.Find( "Root" ).gameObject;
		mRoot.SetActive( false );
	}

	void OnDestroy()
	{
		// Drops the tap listener if the bar is destroyed while shown.
		CopyEngineFacade.NOTIFY.RemoveListener<Vector2>("notify::GameTapOnFloor",OnReceiveClickAtFloor);
	}

	public void Show()
	{
		mRoot.SetActive( true );
		CopyEngineFacade.NOTIFY.AddListener<Vector2>("notify::GameTapOnFloor",OnReceiveClickAtFloor);
	}

	void Hide()
	{
		mRoot.SetActive( false );
		CopyEngineFacade.NOTIFY.RemoveListener<Vector2>("notify::GameTapOnFloor",OnReceiveClickAtFloor);
	}

	public void OnClickAttackBtn()
	{
		Hide();
		string msg = CopyEngineFacade.I18N.GetText("Msg_AttackNPC");
		CEDialogManger.instance.PopDialog<string, System.Action>( "CommonMsgDialog",msg,OnConfirmAttackNPC );
	}
	
	public void OnClickTreadBtn()
	{
		CEDialogManger.instance.PopDialog("TradeNPCDialog",mVo);
		Hide();
	}
	
	void OnReceiveClickAtFloor(Vector2 _clickPosV2)
	{
		Hide();
	}
	
	void OnConfirmAttackNPC()
	{
		CopyEngineFacade.NOTIFY.Broadcast<NPCActorVo>("notify::ConfirmToAttackNPC",mVo);
	}
}
