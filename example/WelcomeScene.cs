// The engine's part of the first scene, "Welcome": the objects the scene holds, with the components and the
// references the game's code expects there. The scene file itself is an editor asset and is not written.
using TMPro;
using UnityEngine;

public static class WelcomeScene
{
    // The address the login check asks; the start and the tests point it at the licence server stand-in.
    public static string licenceServerAddress;

    public static void Build()
    {
        var canvas = new GameObject("Canvas");
        new GameObject("CopyEngineInitHelper").AddComponent<CopyEngineInitHelper>();

        AddFlyMessages(canvas);

        Child(canvas, "NewGameBtn").AddComponent<WelcomeSceneNewGameBtn>();
        var loadGameBtn = Child(canvas, "LoadGameBtn");
        loadGameBtn.AddComponent<WelcomeSceneLoadGameBtn>();

        var loginVerify = Child(canvas, "LoginVerify").AddComponent<LoginVerifyLogic>();
        loginVerify.bg = Child(loginVerify.gameObject, "Bg");
        loginVerify.loadingOverlay = Child(loginVerify.gameObject, "LoadingOverlay");
        loginVerify.cdKeyPanel = Child(loginVerify.gameObject, "CDKeyPanel");
        loginVerify.cdKeyInputTF = Child(loginVerify.cdKeyPanel, "InputTF").AddComponent<TextMeshProUGUI>();
        loginVerify.serverAddress = licenceServerAddress;

        var startHelper = new GameObject("WelcomeSceneStartHelper").AddComponent<WelcomeSceneStartHelper>();
        startHelper.loadGameBtn = loadGameBtn;
        startHelper.loginVerify = loginVerify;
    }

    // The fly-message manager every scene's Canvas holds (errors and fly texts), with its prefab and start point.
    public static void AddFlyMessages(GameObject canvas)
    {
        var flyMsg = Child(canvas, "GUIFlyMsgManger").AddComponent<GUIFlyMsgManger>();
        flyMsg.FlyMsgPrefab = Resources.Load<GameObject>("Prefab/GUI/GUIFlyMsg");
        flyMsg.flyMsgStartPH = Child(canvas, "FlyMsgStartPH");
    }

    // A new object under the parent, as the scenes hold their pieces.
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
