/*
 * Rebuilds the test scene under sceneRootTrans, either from fake data and a building ID or from
 * the current data objects. Both coroutines destroy the BuildingStart and ActorRoot children,
 * wait, recreate them as empty objects with the same names, wait again, then initialise the scene
 * generator with the root and ask it to build. Both children must exist when a coroutine starts,
 * because Find returns null otherwise and reading gameObject from it throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DevGenerateScene : MonoBehaviour
{
    public Transform sceneRootTrans;
    /// <summary>
    /// ID used for the building lookup and written into the entered building's type; defaults to
    /// Demo.
    /// </summary>
    public string buildingID = "Demo";

	// Use this for initialization
	void Start ()
	{
	}

    public void Generate()
    {
        MetaSubRoomInfo room = MetaSceneGenerate.instance.roomList[0];


        StartCoroutine(Gen());
    }
    
    public void ReCreateFromVo()
    {
        StartCoroutine(CreateFromVo());

    }

    IEnumerator Gen()
    {
        FillVoMangerWithFakeData.FillData();
        // The generators read the building type from the entered building's vo (zombies, rebuilds).
        VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType = buildingID;
        // Destroy takes effect at the end of the frame, so the wait below lets the old objects go
        // before same-named replacements are created.
        Destroy(sceneRootTrans.Find("BuildingStart").gameObject);
        Destroy(sceneRootTrans.Find("ActorRoot").gameObject);
        yield return new WaitForSeconds(.2f);
        var go = new GameObject();
        go.transform.parent = sceneRootTrans;
        go.name = "BuildingStart";
        // Fixed local offset for the building start anchor, the same one CreateFromVo uses.
        go.transform.localPosition = new Vector3(-13.61f, 0);

        var actorGo = new GameObject();
        actorGo.transform.parent = sceneRootTrans;
        actorGo.name = "ActorRoot";

        yield return new WaitForSeconds(.2f);
        SceneGeneratorFacade.instance.Initialize(sceneRootTrans.gameObject);
        SceneGeneratorFacade.instance.GenerateBuildingFromMeta(MetaSceneGenerate.instance.GetBuildingInfoByID(buildingID));
    }

    IEnumerator CreateFromVo()
    {
        // Unlike Gen, this keeps the existing data objects and announces the scene quit before
        // tearing down.
        CopyEngineFacade.NOTIFY.Broadcast("notify::GameSceneQuit");
        Destroy(sceneRootTrans.Find("BuildingStart").gameObject);
        Destroy(sceneRootTrans.Find("ActorRoot").gameObject);
        yield return new WaitForSeconds(.2f);
        var go = new GameObject();
        go.transform.parent = sceneRootTrans;
        go.name = "BuildingStart";
        go.transform.localPosition = new Vector3(-13.61f, 0);

        var actorGo = new GameObject();
        actorGo.transform.parent = sceneRootTrans;
        actorGo.name = "ActorRoot";

        yield return new WaitForSeconds(.2f);
        SceneGeneratorFacade.instance.Initialize(sceneRootTrans.gameObject);
        SceneGeneratorFacade.instance.GenerateBuildingFromVo();
    }
}
