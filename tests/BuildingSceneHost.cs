using System.Linq;
using BehaviorDesigner.Runtime;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using UnityEngine.SceneManagement;

// Entering a given building (its scene is built by example/GameScenes) and waking its zombies' trees.
public static class BuildingSceneHost
{
    // Enters the building of the given meta type (a fresh one unless given) and runs the scene's first frames.
    public static BuildingVo Enter(string metaBuildingType, BuildingVo vo = null, string scene = "MainScene")
    {
        if (SoundManger.instance == null)
        {
            // The init helper has run in an earlier scene (Welcome) before any building is entered.
            new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();
            EngineHost.Step();
        }
        var mapVo = VoManger.instance.mapVo;
        if (vo == null)
        {
            vo = new BuildingVo { metaBuildingType = metaBuildingType };
            mapVo.allBuildingVoList.Add(vo);
        }
        mapVo.currentEnterBuildVo = vo;
        SceneManager.LoadScene(scene);
        EngineHost.Step(2);
        return vo;
    }

    // Zombie trees start with ZombieBrainBD; its OnAwake initializes the actor (saved vo, blood bar, listeners).
    public static ZombieObjectHolder[] WakeZombies()
    {
        var zombies = Object.FindObjectsOfType<ZombieObjectHolder>().Where(z => !(z is NPCObjectHolder)).ToArray();
        foreach (var zombie in zombies)
        {
            var brain = new ZombieBrainBD();
            brain.Bind(zombie.GetComponent<BehaviorTree>());
            brain.OnAwake();
        }
        EngineHost.Step();
        return zombies;
    }
}
