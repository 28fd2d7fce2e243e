/*
 * Moves the BuildingEnd marker tileXNum tiles of 7 units past BuildingStart and sets the main
 * camera's right boundary 11 units beyond it.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class SceneGenEndPos : SceneGenBasic
{
    public override void Initialize()
    {
    }

    public override void Generate()
    {
        Transform buildingStart = mDTO.sceneRoot.transform.Find("BuildingStart");
        Transform buildingEnd = mDTO.sceneRoot.transform.Find("BuildingEnd");
        ProCamera2DNumericBoundaries pro = Camera.main.gameObject.GetComponent<ProCamera2DNumericBoundaries>();
        buildingEnd.transform.localPosition = new Vector3(buildingStart.localPosition.x + (mDTO.tileXNum * 7f), 0f);
        pro.RightBoundary = buildingEnd.position.x + 11f;
    }
}
