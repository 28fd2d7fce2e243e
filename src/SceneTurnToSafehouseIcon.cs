/*
 * Lets the player make the current building the safe house. Interacting shows a confirmation
 * message, and confirming starts a coroutine that spawns smoke, waits 0.2 s, broadcasts the move
 * request and switches music.
 */
using UnityEngine;
using System.Collections;

public class SceneTurnToSafehouseIcon : MonoBehaviour, IInteractiveable 
{
	public GameObject SmokeFXPrefab;
	public SceneTurnToSafehouseIcon()
	{
	}
	
	public void Interactive(GameObject _user)
	{
		Debug.Log("SceneTurnToSafehouseIcon->Interactive ");
		string msg = CopyEngineFacade.I18N.GetText("Msg_MoveSafeHouse");
		CEDialogManger.instance.PopDialog<string, System.Action>("CommonMsgDialog", msg, ()=>
			{
				StartCoroutine(TurnToSafeHouse());
			}
		);
	}
	
	[SerializeField]
	[SetProperty("InteractiveRange")]
	private float interactiveRange;
	
	public float InteractiveRange
	{
		get {
			return interactiveRange;
		}
		set {
			interactiveRange = value;
		}
	}
	
	[SerializeField]
	[SetProperty("IsPlayUseInteractiveItemAnimation")]
	private bool isPlayUseInteractiveItemAnimation;
	
	public bool IsPlayUseInteractiveItemAnimation
	{
		get{
			return isPlayUseInteractiveItemAnimation;
		}
		set{
			isPlayUseInteractiveItemAnimation = value;
		}
	}
	
	private IEnumerator  TurnToSafeHouse()
	{
		// The smoke is parented two levels up and set 0.43 units right in that parent's space.
		GameObject fx  = GameObject.Instantiate(SmokeFXPrefab, this.transform.parent.parent);
		fx.transform.localPosition = new Vector3(0.43f, 0, 0);
		yield return new WaitForSeconds(0.2f);
		// GameScenLogicMediator answers this by moving the safe-house flag to the current
		// building.
		CopyEngineFacade.NOTIFY.Broadcast("notify::CallToMoveSafeHouse");
		SoundManger.instance.SwitchBgMusic(SoundManger.BG.InGameSafeHouse);
	}
}
