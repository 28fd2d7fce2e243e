// The engine's part of loading a scene: what each scene name the game loads builds, with the objects the scene
// holds, the real components and the inspector references the game's code looks up there. The scene files
// themselves are editor assets and are not written.
using BehaviorDesigner.Runtime;
using Code.Data.Vo.Game.BooleanSwitch;
using Code.GUI.SceneUI.GameSceneUI.BuffIconBar;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static WelcomeScene;

public static class GameScenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Welcome", WelcomeScene.Build);
        EngineHost.RegisterScene("StoryScene", () => new GameObject("StorySceneFacade").AddComponent<StorySceneFacade>());
        EngineHost.RegisterScene("TutorialScene", BuildTutorial);
        EngineHost.RegisterScene("MapScene", BigMapScenes.BuildMap);
        EngineHost.RegisterScene("LoadingScene", BigMapScenes.BuildLoading);
        EngineHost.RegisterScene("MainScene", () => Build(SceneInitLogic.SCENE_TYPE.SCENE));
        EngineHost.RegisterScene("StreetScene", () => Build(SceneInitLogic.SCENE_TYPE.STREET));
        EngineHost.RegisterScene("GameOverScene", () => new GameObject("GameOverBtn").AddComponent<GameOverBtn>());
    }

    // MainScene / StreetScene: the camera with its numeric boundaries and light, SceneRoot with BuildingStart, ActorRoot,
    // BuildingEnd and the exit sign (or the street's ZombieDropArea, floor and exit sign), the SceneInitLogic that starts the
    // generation, the scene logic, the player and the HUD.
    static void Build(SceneInitLogic.SCENE_TYPE type)
    {
        var canvas = InGameCanvas();
        var camera = MainCamera();
        // SceneGenEndPos sets the right boundary to the building's end; the street has none.
        camera.AddComponent<ProCamera2DNumericBoundaries>().UseRightBoundary = type == SceneInitLogic.SCENE_TYPE.SCENE;
        var light = camera.AddComponent<ChangeCameraLightByGameTime>();
        (light.day, light.nightFall, light.night, light.dayBreak) =
            (Color.white, new Color(0.8f, 0.5f, 0.4f), new Color(0.2f, 0.2f, 0.4f), new Color(0.6f, 0.6f, 0.8f));
        var root = new GameObject("SceneRoot");
        Child(root, "ActorRoot");
        Transform[] bossStartPoints;
        if (type == SceneInitLogic.SCENE_TYPE.SCENE)
        {
            var end = Child(root, "BuildingEnd");
            ExitSign(end, 0);
            bossStartPoints = new[] { Child(root, "BuildingStart").transform, end.transform };
        }
        else
        {
            var dropArea = Child(root, "ZombieDropArea").AddComponent<BoxCollider2D>();
            dropArea.transform.localPosition = new Vector3(10, 0, 0);
            dropArea.size = new Vector2(16, 0.5f);
            dropArea.isTrigger = true;
            Floor(root);
            ExitSign(root, 20);
            bossStartPoints = new[] { dropArea.transform };
        }
        SceneInit(root, type);
        new GameObject("GameSceneTickLogic").AddComponent<GameSceneTickLogic>();
        new GameObject("BossInMapInitAndChaseLogic").AddComponent<BossInMapInitAndChaseLogic>().bossStartPosArray = bossStartPoints;
        ActionMark();
        AddHud(canvas);
        camera.GetComponent<ProCamera2D>().AddCameraTarget(AddPlayer(bossStartPoints[0].position).transform);
    }

    // TutorialScene: a hand-built floor with the player, the HUD, the radio hints and the exit sign to the map.
    static void BuildTutorial()
    {
        var canvas = InGameCanvas();
        var camera = MainCamera();
        var root = new GameObject("SceneRoot");
        Floor(root);
        SceneInit(root, SceneInitLogic.SCENE_TYPE.TUTORIAL);
        var tips = Child(canvas, "InterphoneTips");
        Child(tips, "TextTF").AddComponent<TextMeshProUGUI>();
        tips.AddComponent<InterphoneTips>();
        var wait = new GameObject("WaitAndSendInterphoneMsg").AddComponent<WaitAndSendInterphoneMsg>();
        (wait.i18nKey, wait.switchType) = ("Interphone_01", BooleanSwitchVo.SWITCH.TUTORIAL_BIG_MAP);
        var trigger = Child(root, "InterphoneTrigger");
        trigger.transform.localPosition = new Vector3(12, 0.5f, 0);
        trigger.AddComponent<BoxCollider2D>().isTrigger = true;
        trigger.AddComponent<InterphoneTrigger>().i18nKey = "Interphone_03";
        ExitSign(root, 16);
        AddHud(canvas);
        camera.GetComponent<ProCamera2D>().AddCameraTarget(AddPlayer(Vector3.zero).transform);
    }

    // The hand-built floor of the tutorial and the street on the static-block layer, its top just below y 0.
    static void Floor(GameObject root)
    {
        var floor = Child(root, "Floor");
        (floor.tag, floor.layer) = ("Wall", LayerMask.NameToLayer("PhysicStaicBlock"));
        floor.transform.localPosition = new Vector3(10, -0.55f, 0);
        floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
    }

    // The exit sign to the map, tapped like the chests: its touch notify, trigger collider, range and icon mark.
    static void ExitSign(GameObject parent, float x)
    {
        var exit = Child(parent, "ExitSign");
        exit.transform.localPosition = new Vector3(x, 0, 0);
        exit.AddComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<SceneExitSign>().InteractiveRange = 1;
        exit.AddComponent<GameObjectTouchNotify>().target = exit;
        Child(exit, "IconMark").transform.localPosition = Vector3.up;
    }

    // The Canvas of the in-game scenes: the effect root, the fly messages and the touch blocker.
    public static GameObject InGameCanvas()
    {
        var canvas = new GameObject("Canvas");
        Child(canvas, "GUIEffectRoot");
        AddFlyMessages(canvas);
        var touchDisable = Child(canvas, "GUITouchDisable");
        Child(touchDisable, "Blocker");
        touchDisable.AddComponent<GUITouchDisable>();
        return canvas;
    }

    // The in-game camera: it follows the player the builder gives it as its target and shakes for the explosions.
    static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<SFRenderer>();
        camera.AddComponent<ProCamera2D>();
        camera.AddComponent<ProCamera2DShake>();
        return camera;
    }

    static void SceneInit(GameObject root, SceneInitLogic.SCENE_TYPE type)
    {
        var init = new GameObject("SceneInitLogic").AddComponent<SceneInitLogic>();
        init.sceneRootTrans = root.transform;
        init.sceneType = type;
    }

    // The brain of the player the scene built last: the rest of the player's tree is run by tests/PlayerHost.
    public static PlayerBrainBD PlayerBrain { get; private set; }

    // The player made from its prefab, woken as its tree starts it (the brain's OnAwake initializes the holder).
    public static GameObject AddPlayer(Vector3 at)
    {
        var player = Object.Instantiate(Resources.Load<GameObject>("Prefab/Actor/Player"), at, Quaternion.identity);
        PlayerBrain = new PlayerBrainBD();
        PlayerBrain.Bind(player.GetComponent<BehaviorTree>());
        PlayerBrain.OnAwake();
        return player;
    }

    // The mark over the player's target, with its enemy and item marks.
    public static PlayerActionMark ActionMark()
    {
        var mark = new GameObject("PlayerActionMark").AddComponent<PlayerActionMark>();
        mark.enemyMark = Child(mark.gameObject, "EnemyMark");
        mark.itemMark = Child(mark.gameObject, "ItemMark");
        mark.itemMark.AddComponent<Animator>();
        return mark;
    }

    // The in-game HUD: the fist and a button per weapon slot (3) and usable-item slot (4), the bag button, the buff
    // icons, the clock, the heavy-injured overlay and the blood, hunger and energy bars, each with its drop arrow.
    static void AddHud(GameObject canvas)
    {
        for (int i = -1; i < 3; i++)
        {
            var weapon = Child(canvas, i < 0 ? "FistBtn" : "WeaponBtn_" + i).AddComponent<WeaponBtn>();
            (weapon.isFist, weapon.weaponIndex) = (i < 0, i);
            weapon.icon = Child(weapon.gameObject, "Icon").AddComponent<Image>();
            weapon.durableCover = Child(weapon.gameObject, "DurableCover").AddComponent<Image>();
            weapon.selectFrame = Child(weapon.gameObject, "SelectFrame");
        }
        for (int i = 0; i < 4; i++)
        {
            var item = Child(canvas, "UseableItemBtn_" + i).AddComponent<UseableItemBtn>();
            item.itemIndex = i;
            item.icon = Child(item.gameObject, "Icon").AddComponent<Image>();
            item.cdCover = Child(item.gameObject, "CdCover").AddComponent<Image>();
            item.numTF = Text(item.gameObject, "NumTF");
        }
        Child(canvas, "BagBtn").AddComponent<BagBtn>();
        Child(canvas, "BuffIconBar").AddComponent<BuffIconBar>().BuffIconPrefab = Resources.Load<GameObject>("Prefab/GUI/BuffIcon");
        var time = Child(canvas, "SceneUITime").AddComponent<SceneUITimeComponent>();
        (time.dayTF, time.timeTF, time.sunImg) = (Text(time.gameObject, "DayTF"), Text(time.gameObject, "TimeTF"), Child(time.gameObject, "Sun"));
        Child(canvas, "HeavyInjuredFX").AddComponent<Animator>().gameObject.AddComponent<GUIPlayerHeavyInjuredFX>();
        foreach (PlayerPropertyProgressBar.TYPE type in System.Enum.GetValues(typeof(PlayerPropertyProgressBar.TYPE)))
        {
            var bar = Child(canvas, type + "Bar").AddComponent<PlayerPropertyProgressBar>();
            bar.type = type;
            bar.progress = Child(bar.gameObject, "Progress").AddComponent<Image>();
            bar.valueTF = Text(bar.gameObject, "ValueTF");
            Child(bar.gameObject, "DropArrow").AddComponent<Animator>().gameObject.AddComponent<GUIPropertyDropArrowFX>().type =
                (GUIPropertyDropArrowFX.PROPERTY_TYPE)type;
        }
    }

    public static CETextField Text(GameObject parent, string name)
    {
        var go = Child(parent, name);
        go.AddComponent<TextMeshProUGUI>();
        return go.AddComponent<CETextField>();
    }
}
