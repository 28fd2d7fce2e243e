// The engine's part of the big-map scenes: what "MapScene" and "LoadingScene" hold, with the components and the
// references the game's code expects there (the scene files are editor assets and are not written).
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SuperTilemapEditor;
using UnityEngine;
using UnityEngine.UI;
using static WelcomeScene;

public static class BigMapScenes
{
    public static void BuildMap()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 6;
        var proCamera = camera.AddComponent<ProCamera2D>();

        var sceneRoot = new GameObject("SceneRoot");
        // The fog layer: every tile of the 30x20 map painted; the handler erases the revealed ones.
        var fog = Child(sceneRoot, "Fog");
        var tilemap = fog.AddComponent<Tilemap>();
        for (int x = 0; x < 30; x++)
            for (int y = 0; y < 20; y++)
                tilemap.SetTileData(x, y, 1);
        fog.AddComponent<BigMapFogHanlder>();

        var player = Child(sceneRoot, "BigMapPlayer").AddComponent<BigMapPlayer>();
        var pathRender = Child(sceneRoot, "PathRender");
        pathRender.AddComponent<LineRenderer>();
        Child(pathRender, "TargetPos");
        player.pathRender = pathRender.AddComponent<BigMapPlayerPathRender>();
        proCamera.AddCameraTarget(player.transform);

        var logic = new GameObject("BigMapLogicManger").AddComponent<BigMapLogicManger>();
        logic.player = player;
        logic.selectTileFrame = Child(sceneRoot, "SelectTileFrame");
        new GameObject("BigMapStartHelper").AddComponent<BigMapStartHelper>().sceneRoot = sceneRoot.transform;

        GameScenes.InGameCanvas();
    }

    public static void BuildLoading()
    {
        var canvas = new GameObject("Canvas");
        var loading = Child(canvas, "Loading").AddComponent<LoadingFacade>();
        loading.loadingImg = Child(canvas, "LoadingImg").AddComponent<Image>();
        loading.loadingTipsTF = GameScenes.Text(canvas, "TipsTF");
        loading.tipsMaxKey = 5;
        loading.loadingImgArray = new[] { Resources.Load<Sprite>("Img/Loading/Loading_0"), Resources.Load<Sprite>("Img/Loading/Loading_1") };
        var circle = Child(canvas, "LoadingLoopCircle");
        circle.AddComponent<Image>();
        circle.AddComponent<LoadingLoopCircle>();
    }
}
