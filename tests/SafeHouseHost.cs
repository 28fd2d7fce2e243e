using UnityEngine;

// The host's part of a safe-house room for the workshop, clock, buff and item dialog tests: the dialog Canvas with the
// fly messages, the init helper (mediators, texts, sound) and a new run's data; the room's furniture.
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

    // A workshop as the room holds it: its sprite per level and the repair effect.
    public static SafeHouseFurniture Furniture(SafeHouseFurniture.TYPE type, int levels)
    {
        var go = new GameObject(type.ToString());
        go.SetActive(false);
        go.AddComponent<SpriteRenderer>();
        var furniture = go.AddComponent<SafeHouseFurniture>();
        furniture.type = type;
        furniture.RepairFXPrefab = new GameObject("RepairFX");
        furniture.displaySprites = new Sprite[levels];
        for (int i = 0; i < levels; i++)
            furniture.displaySprites[i] = Resources.Load<Sprite>("Img/Workshop/" + type + "_" + i);
        go.SetActive(true);
        return furniture;
    }

    public static void Give(string metaID, int num) => VoManger.instance.playerVo.AddItemVoNumInBag(metaID, num, 0);

    public static int Count(string metaID) => VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(metaID);
}
