using System.Linq;
using Code.Data.Vo.Building.Stuff;
using UnityEngine;

// The host's part for the chest, storage, bag, equipment, info and trade tests (issue 9): the scene objects the
// jobs start from, in the safe-house scene of SafeHouseHost.
public static class ItemDialogsHost
{
    // A chest as a room holds it, in the building the player has entered; its loot is rolled on its first frame.
    public static SceneChestBox Chest(string buildingType)
    {
        VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType = buildingType;
        var chest = Object.Instantiate(Resources.Load<GameObject>("Prefab/Scene/Chest_Box1")).GetComponent<SceneChestBox>();
        EngineHost.Step(1);
        return chest;
    }

    // The NPC's bar over its head (the follow node's "NpcBar") with the NPC's data and stock from config.
    public static (NPCInteractiveBar, NPCActorVo) NpcBar(string npcMetaID, int relationship = 0)
    {
        var vo = new NPCActorVo { npcMetaID = npcMetaID, relationship = relationship };
        vo.InitNpcTradeList();
        var bar = new GameObject("NpcBar").AddComponent<NPCInteractiveBar>();
        new GameObject("Root").transform.SetParent(bar.transform, false);
        bar.Initialize(vo);
        bar.Show();
        return (bar, vo);
    }

    public static ItemVo Give(string metaID, int num)
    {
        var meta = MetaItemConfig.instance.GetMetaItemByID(metaID);
        VoManger.instance.playerVo.AddItemVoNumInBag(metaID, num, meta.durability);
        return VoManger.instance.playerVo.bagList.Last(x => x.metaID == metaID);
    }

    public static int BagNum(string metaID) =>
        VoManger.instance.playerVo.bagList.Where(x => x.metaID == metaID).Sum(x => (int)x.num);

    // The cells shown under a list root (recycled cells are only deactivated).
    public static T[] Cells<T>(Component root) where T : Component =>
        root.GetComponentsInChildren<T>(true).Where(c => c.gameObject.activeSelf && c.transform.parent == root.transform).ToArray();

    public static T[] Cells<T>(GameObject root) where T : Component => Cells<T>(root.transform);

    public static T Cell<T>(GameObject root, string metaID) where T : ItemCellRenderBasic =>
        Cells<T>(root).First(c => c.metaID == metaID);
}
