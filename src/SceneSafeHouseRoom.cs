/*
 * Shows the room's Before or After child depending on whether the current building is the safe
 * house. It refreshes on setup and on each safe-house change notification until destroyed.
 */
using UnityEngine;

public class SceneSafeHouseRoom : SceneActiveCreateStuffBasic 
{
	private GameObject mBeforeGo;
	private GameObject mAfterGo;
	public SceneSafeHouseRoom()
	{
	}
	
	protected override void Initialize(bool _isFirstTimeCreate)
	{
		// Both children must exist, since Find returns null and reading gameObject from it throws.
		mBeforeGo = transform.Find("Before").gameObject;
		mAfterGo = transform.Find("After").gameObject;
		CopyEngineFacade.NOTIFY.AddListener("nofiy::BuilidingVoSafeHouseChange", RefreshRoomDeco);
		RefreshRoomDeco();
	}
	
	void OnDestroy()
	{
		CopyEngineFacade.NOTIFY.RemoveListener("nofiy::BuilidingVoSafeHouseChange", RefreshRoomDeco);
	}
	
	private void RefreshRoomDeco()
	{
		if(VoManger.instance.mapVo.currentEnterBuildVo.isSetAsSafeHouse)
		{
			mBeforeGo.SetActive(false);
			mAfterGo.SetActive(true);
		}
		else
		{
			mBeforeGo.SetActive(true);
			mAfterGo.SetActive(false);
		}

	}
}
