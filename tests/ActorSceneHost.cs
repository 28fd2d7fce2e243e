using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

// The host's part of a building scene for the zombie, boss and NPC jobs: CopyEngineInitHelper (mediators, texts,
// sound), the Canvas with its effect root, a floor on the static-block layer, the building being visited, and
// actors made from the project's prefabs. Trees are not written: Task binds a tree task to its owner and wakes it
// (OnAwake) as the tree would; the tests then call OnUpdate in the tree's order.
public static class ActorSceneHost
{
    public static BuildingVo Scene(string buildingType = "Demo")
    {
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
        var canvas = new GameObject("Canvas");
        new GameObject("GUIEffectRoot").transform.SetParent(canvas.transform, false);
        var floor = new GameObject("Floor") { layer = LayerMask.NameToLayer("PhysicStaicBlock") };
        var box = floor.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, -0.3f);
        box.size = new Vector2(80, 0.5f);
        var vo = new BuildingVo { metaBuildingType = buildingType };
        VoManger.instance.mapVo.currentEnterBuildVo = vo;
        var property = VoManger.instance.playerVo.property;
        property.maxBlood = property.currentBlood = 100;
        EngineHost.Step();
        return vo;
    }

    public static GameObject Spawn(string metaID, float x, float y = 0)
    {
        var go = Object.Instantiate(Resources.Load<GameObject>(MetaPrefabPath.instance.GetPath(metaID)));
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // The player from its prefab, woken by its tree's brain.
    public static GameObject Player(float x) => GameScenes.AddPlayer(new Vector3(x, 0, 0));

    public static T Task<T>(GameObject owner, Action<T> set = null) where T : Task, new()
    {
        var task = new T();
        task.Bind(owner.GetComponent<Behavior>());
        set?.Invoke(task);
        task.OnAwake();
        return task;
    }

    // An actor's tree as it starts: the brain (which wakes the holder and beaten proxy) and the pop task.
    public static (ZombieBrainBD brain, ZombiePopNextCommandBD pop) Tree(GameObject actor)
    {
        var brain = Task<ZombieBrainBD>(actor);
        var pop = Task<ZombiePopNextCommandBD>(actor, t => t.brain = brain);
        return (brain, pop);
    }

    public static GameObject Block(string tag, string layer, float x, float y, float w, float h)
    {
        var go = new GameObject(tag) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }
}
