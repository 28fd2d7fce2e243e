/*
 * Leaves the building. Interacting updates the current building's discovered rate, broadcasts the
 * scene-quit notification before the load, then loads the map scene in place of this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SceneExitSign : MonoBehaviour,IInteractiveable
{
	public void Interactive(GameObject _user)
	{
		VoManger.instance.mapVo.currentEnterBuildVo.CalculateDiscoveredRate();
		CopyEngineFacade.NOTIFY.Broadcast("notify::GameSceneQuit");
		// Single mode closes all loaded scenes before the map scene is loaded.
		SceneManager.LoadScene("MapScene", LoadSceneMode.Single);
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
}
