/*
 * Fills a street scene with enemies. The scene root needs a ZombieDropArea child with a 2D
 * collider whose bounds give one horizontal spawn line, and an ActorRoot child that holds the
 * actors. The budget comes from a random template of the Street building info, and random enemies
 * spawn until their values use it up.
 */
using UnityEngine;

public class StreetGeneratorFacade
{
	private float mZombieDropLeft;
	private float mZombieDropRight;
	private float mZombieDropY;
	
	private GameObject mSceneRoot;
	public StreetGeneratorFacade()
	{
	}
	
	public void Generate(GameObject _sceneRoot)
	{
		mSceneRoot = _sceneRoot;
		GenerateZombie();
	}
	private void GenerateZombie()
	{
		InitZombieDropArea();
		var buildingInfo = MetaSceneGenerate.instance.GetBuildingInfoByID("Street");
		var buildingTemplateInfo = buildingInfo.GetRandomBuildingTemplate();
		
		int enemyValue = buildingTemplateInfo.enemyValue;
		Transform actorRootTrans = mSceneRoot.transform.Find("ActorRoot");
		while(enemyValue > 0)
		{
			string enemyID = GeneralUtils.GetRandomElementInArray(buildingInfo.enemyIDList);
			var actorInfo = MetaActorConfig.instance.GetActorInfo(enemyID); 
			
			GameObject res = CopyEngineFacade.RES.GetRes<GameObject>(
				MetaPrefabPath.instance.GetPath(actorInfo.prefabID));
			var actorObj = GameObject.Instantiate(res, actorRootTrans);
			actorObj.transform.position = GetRandomPos();
			enemyValue -= actorInfo.enemyValue;
		}
	}
	private void InitZombieDropArea()
	{
		//ZombieDropArea
		var collider = mSceneRoot.transform.Find("ZombieDropArea").GetComponent<Collider2D>();
		var bounds = collider.bounds;
		this.mZombieDropLeft = bounds.min.x;
		this.mZombieDropRight = bounds.max.x;
		this.mZombieDropY = bounds.center.y;
	}
	
	private Vector3 GetRandomPos()
	{
		// x is drawn across the collider's width while y stays at its vertical centre, so bounds x
		// -3..7 centred at y 2 give points such as (4.1, 2, 0).
		float x = Random.Range(mZombieDropLeft, mZombieDropRight);
		return new Vector3(x, this.mZombieDropY, 0);
	}
}
