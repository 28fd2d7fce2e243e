/*
 * Builds the scene once on start, then removes this component. A building is generated from its
 * saved data on later visits, or from its meta building info the first time, with the flag set
 * before generation. A street gets fresh enemies, and the music follows the safe-house flag.
 */
using UnityEngine;

public class SceneInitLogic : MonoBehaviour
{
	public enum SCENE_TYPE
	{
		SCENE,
		STREET,
		TUTORIAL,
	}
	public Transform sceneRootTrans;
	public SCENE_TYPE sceneType;
	
	void Start () 
	{
		BuildingVo buildVo = VoManger.instance.mapVo.currentEnterBuildVo;
		if(sceneType == SCENE_TYPE.SCENE)
		{
			
			SceneGeneratorFacade.instance.Initialize(sceneRootTrans.gameObject);
			if (buildVo.isAlreadyGenerate)
			{
				SceneGeneratorFacade.instance.GenerateBuildingFromVo();
			}
			else
			{
				buildVo.isAlreadyGenerate = true;
				SceneGeneratorFacade.instance.GenerateBuildingFromMeta(MetaSceneGenerate.instance.GetBuildingInfoByID(buildVo.metaBuildingType));
			}
		}
		else if (sceneType == SCENE_TYPE.STREET)
		{
			StreetGeneratorFacade sgf = new StreetGeneratorFacade();
			sgf.Generate(sceneRootTrans.gameObject);
		}
		SoundManger.instance.SwitchBgMusic(
			buildVo.isSetAsSafeHouse?SoundManger.BG.InGameSafeHouse:SoundManger.BG.InGameNormal
		);
		
		Destroy(this);
	}
	
}
