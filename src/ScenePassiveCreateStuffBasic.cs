/*
 * Base for scene objects placed inside prefabs. On start each one derives a UID: the parent active
 * object's UID plus its own sub ID, or a fresh GUID when there is no such parent. It then reuses
 * the saved record with that UID, or creates and registers a new one, before calling Initialize.
 */
using UnityEngine;

public class ScenePassiveCreateStuffBasic : MonoBehaviour 
{
	public string ID;
	protected string UID;
	protected BuildingStuffVoBasic mVo;
	public string prefabID;
	void Start () 
	{
		var parentStuff = transform.GetComponentInParent<SceneActiveCreateStuffBasic>();
		if(parentStuff != null)
		{
			UID = parentStuff.GetUID() + "_" + GetSubID();
		}
		else
		{
			UID = CEUUID.instance.GetGUID();
			ID = "[NOT_USE] UID is: " + UID;
		}
		
		
		mVo = VoManger.instance.mapVo.currentEnterBuildVo.GetStuffVoByUID<BuildingStuffVoBasic>(UID);
		if(mVo != null)
		{
			Initialize(false);
		}
		else
		{
			mVo = CreateNewVo();
			mVo.UID = this.UID;
			mVo.posV3 = this.transform.position;
			mVo.prefabID = this.prefabID;
			VoManger.instance.mapVo.currentEnterBuildVo.AddPassiveCreateStuffVo(mVo);
			Initialize(true);
		}
	}
	
	protected virtual void Initialize(bool _isFirstTimeCreate)
	{
	}
	
	protected virtual string GetSubID()
	{
		return ID;
	}
	
	protected virtual BuildingStuffVoBasic CreateNewVo()
	{
		return new BuildingStuffVoBasic();
	}
}
