using System.Linq;
using UnityEngine;

// The host's part of a safe-house room for the workshop, clock, buff and item dialog tests: the dialog Canvas with the
// fly messages, the init helper (mediators, texts, sound) and a new run's data; the furniture of its start safe house.
public static class SafeHouseHost
{
    public static void Build()
    {
        var canvas = new GameObject("Canvas");
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
        WelcomeScene.AddFlyMessages(canvas);
        VoManger.instance.CreateNewGameData();
        EngineHost.Step(1);
    }

    // The start safe house of the new run, entered from the map (MainScene).
    public static void Enter() => BuildingSceneHost.Enter(null, VoManger.instance.mapVo.allBuildingVoList.Single(b => b.isSetAsSafeHouse));

    // Its piece of the type, the house entered once.
    public static SafeHouseFurniture Furniture(SafeHouseFurniture.TYPE type)
    {
        if (Object.FindObjectOfType<SceneSafeHouseRoom>() == null)
            Enter();
        return Object.FindObjectsOfType<SafeHouseFurniture>().Single(f => f.type == type);
    }

    public static void Give(string metaID, int num) => VoManger.instance.playerVo.AddItemVoNumInBag(metaID, num, 0);

    public static int Count(string metaID) => VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(metaID);
}
