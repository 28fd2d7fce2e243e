/*
 * Spawns enemies into a generated building. Each room with a RoomBase/ZombieDropArea child adds a
 * horizontal drop range taken from its collider bounds. Enemies are then drawn at random from the
 * building's enemy list and placed at a random point in a random range until their values use up
 * the building's enemy budget.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneGenZombie : SceneGenBasic
{
	public SceneGenZombie()
	{
	}
	
	public override void Generate()
	{
		List<DropRange> zombieDropRanges = new List<DropRange>();
		PushZombieDropRange(zombieDropRanges);
		CreateZombie(zombieDropRanges);
	}
	
	private void PushZombieDropRange(List<DropRange> _list)
	{
		foreach(var each in mDTO.tileRoomReferenceArray)
		{
			if(each != null)
			{
				Transform zombieDropTrans = each.transform.Find("RoomBase/ZombieDropArea");
				if(zombieDropTrans != null)
				{
					var collider = zombieDropTrans.GetComponent<Collider2D>();
					var bounds = collider.bounds;
					DropRange dr = new DropRange();
					_list.Add(dr);
					dr.left = bounds.min.x;
					dr.right = bounds.max.x;
					dr.y = bounds.center.y;
				}
			}
		}
	}
	
	private void CreateZombie(List<DropRange> _list)
	{
		// With no drop area at all, no enemy is spawned, even when budget remains.
		if(_list.Count == 0)
		{
			return;
		}
		int enemyValue = mDTO.vo.enemyValue;
		var buildingInfo = MetaSceneGenerate.instance.GetBuildingInfoByID(mDTO.vo.metaBuildingType);
		// The last enemy can overshoot the budget: with a budget of 5 and enemies worth 3, two
		// spawn and the budget goes 5, 2, -1.
		while(enemyValue > 0)
		{
			string enemyID = GeneralUtils.GetRandomElementInArray(buildingInfo.enemyIDList);
			var actorInfo = MetaActorConfig.instance.GetActorInfo(enemyID); 
			
			GameObject res = CopyEngineFacade.RES.GetRes<GameObject>(
			                                                         MetaPrefabPath.instance.GetPath(actorInfo.prefabID));
			var actorObj = GameObject.Instantiate(res, mDTO.actorRootTrans);
			actorObj.transform.position = GeneralUtils.GetRandomElementInList(_list).GetRandomPos();
			enemyValue -= actorInfo.enemyValue;
		}
	}
	
	private class DropRange
	{
		public float left;
		public float right;
		public float y;
		
		public DropRange()
		{
		}
		
		public Vector3 GetRandomPos()
		{
			float x = Random.Range(left, right);
			return new Vector3(x, y, 0);
		}
	}
	

}
