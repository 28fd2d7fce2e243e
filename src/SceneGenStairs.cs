/*
 * Places lifts in one of two ways. Generate builds one lift room on every floor in a single
 * randomly chosen column. FindAndInitStairs finds "Stair"-tagged children already under
 * BuildingStart and works out their floor from their height. Each lift is initialized with its
 * floor and one per-floor array, then stored in it, so all lifts of a building share that array.
 */
using UnityEngine;
using System;

public class SceneGenStairs : SceneGenBasic
{
    /// <summary>
    /// 生成楼梯
    /// </summary>
    public override void Generate()
    {
        SceneLift[] allPortalDoors = new SceneLift[mDTO.tileYNum];

        int stairNoStart = UnityEngine.Random.Range(0, mDTO.tileXNum);

        for (int tileY = 0; tileY < mDTO.tileYNum; ++tileY)
        {
            DoGenerateStatairAtTile(stairNoStart, tileY, allPortalDoors);
        }
    }

    public void FindAndInitStairs()
    {
        SceneLift[] allPortalDoors = new SceneLift[mDTO.tileYNum];
        Transform roomRootTransform = mDTO.sceneRoot.transform.Find("BuildingStart");
        for (int i = 0; i < roomRootTransform.childCount; ++i)
        {
            Transform trans = roomRootTransform.GetChild(i);
            if (trans != null && trans.tag == "Stair")
            {
                // The 0.2 offset keeps a lift slightly below a floor line on that floor. For
                // example, y 9.36 gives 9.56 / 4.73, about 2.02, floored to floor 2.
                int roomY = Mathf.FloorToInt((trans.transform.localPosition.y + 0.2f) / 4.73f);
                SceneLift lift = trans.transform.Find("Stair").GetComponent<SceneLift>();
                lift.Initialize(roomY, allPortalDoors);
                allPortalDoors[roomY] = lift;
            }
        }
    }

    void DoGenerateStatairAtTile(int _tileX, int _tileY, SceneLift[] _allPortalDoorArray)
    {
		GameObject go = MetaSceneGenerate.instance.GetNewRandomRoom("Lift",1);
        SetRoomAtTile(go, _tileX, _tileY, 1);
        SceneLift lift = go.transform.Find("Stair").GetComponent<SceneLift>();
        lift.Initialize(_tileY, _allPortalDoorArray);
        _allPortalDoorArray[_tileY] = lift;
    }
}
