using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using BehaviorDesigner.Runtime;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;
using UnityEngine;
using UnityEngine.SceneManagement;
using static WelcomeScene;

// The engine's part of the building and street scenes: the objects MainScene / StreetScene hold (camera with its
// numeric boundaries, a Canvas, SceneRoot with BuildingStart, ActorRoot, BuildingEnd and the exit sign, or the
// street's ZombieDropArea) and the SceneInitLogic that starts the generation.
public static class BuildingSceneHost
{
    public static void Register()
    {
        EngineHost.RegisterScene("MainScene", () => Build(SceneInitLogic.SCENE_TYPE.SCENE));
        EngineHost.RegisterScene("StreetScene", () => Build(SceneInitLogic.SCENE_TYPE.STREET));
        EngineHost.RegisterScene("MapScene", () => { });
    }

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

    static void Build(SceneInitLogic.SCENE_TYPE type)
    {
        new GameObject("Canvas");
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<ProCamera2DNumericBoundaries>();
        var root = new GameObject("SceneRoot");
        Child(root, "ActorRoot");
        if (type == SceneInitLogic.SCENE_TYPE.SCENE)
        {
            Child(root, "BuildingStart");
            Child(Child(root, "BuildingEnd"), "ExitSign").AddComponent<SceneExitSign>();
        }
        else
        {
            var dropArea = Child(root, "ZombieDropArea").AddComponent<BoxCollider2D>();
            dropArea.transform.localPosition = new Vector3(10, 1, 0);
            dropArea.size = new Vector2(16, 0.5f);
            dropArea.isTrigger = true;
        }
        var init = new GameObject("SceneInitLogic").AddComponent<SceneInitLogic>();
        init.sceneRootTrans = root.transform;
        init.sceneType = type;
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
