using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using Object = UnityEngine.Object;

// The host's part of a building scene for the zombie, boss and NPC jobs: a generated building entered through
// BuildingSceneHost (its floors, walls, doors and lifts, the scene's player and HUD), and actors made from the
// project's prefabs. Trees are not written: Task binds a tree task to its owner and wakes it
// (OnAwake) as the tree would; the tests then call OnUpdate in the tree's order.
public static class ActorSceneHost
{
    // A generated building of the given type entered as the game enters it, with the zombies its generation dropped
    // cleared (they are not woken yet, so they hold no saved vo) unless the test keeps them.
    public static BuildingVo Scene(string buildingType = "SafeHouse", bool keepZombies = false)
    {
        var vo = BuildingSceneHost.Enter(buildingType);
        if (!keepZombies)
            foreach (var zombie in Object.FindObjectsOfType<ZombieObjectHolder>())
                Object.Destroy(zombie.gameObject);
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

    // The scene's player, moved to x on the floor at y.
    public static GameObject Player(float x, float y = 0)
    {
        PlayerObjectHolder.self.transform.position = new Vector3(x, y, 0);
        return PlayerObjectHolder.self;
    }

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
}
