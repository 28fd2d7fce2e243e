/*
 * Base for scene objects whose state is kept in the current building's data. FirstTimeCreate
 * builds a new record from the transform and registers it, ReCreateByVo adopts a saved record, and
 * both then call the Initialize hook.
 */
using UnityEngine;

public class SceneActiveCreateStuffBasic : MonoBehaviour,ISceneActiveCreateStuff 
{
	public string prefabID;
	protected BuildingStuffVoBasic mVo;
	public SceneActiveCreateStuffBasic()
	{
	}
	
	public void FirstTimeCreate()
	{
		mVo = CreateNewVo();
		mVo.UID = CEUUID.instance.GetShortUID();
		mVo.posV3 = this.transform.position;
		mVo.localScaleV3 = this.transform.localScale;
		mVo.prefabID = prefabID;
		VoManger.instance.mapVo.currentEnterBuildVo.AddActiveCreateStuffVo(mVo);
		Initialize(true);
	}
	
	protected virtual BuildingStuffVoBasic CreateNewVo()
	{
		return new BuildingStuffVoBasic();
	}
	
	public void ReCreateByVo(BuildingStuffVoBasic _vo)
	{
		mVo = _vo;
		Initialize(false);
	}
	protected virtual void Initialize(bool _isFirstTimeCreate)
	{
	}
	
	public string GetUID()
	{
		// Null until one of the two creation calls has run.
		if(mVo != null)
		{
			return mVo.UID;
		}
		Debug.Log("Call to get uid but not init yet");
		return null;
		
	}
}
