// The engine's part of the first scene, "Welcome": the objects the scene holds, with the components and the
// references the game's code expects there. The scene file itself is an editor asset and is not written.
using Code.GUI.Dialogs.Common;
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
        AddWelcomeEconomy(canvas);
    }

    // The treasure boxes with their red dot, the coins bar and the buy-money button.
    static void AddWelcomeEconomy(GameObject canvas)
    {
        Child(canvas, "BottomBtnGroup").AddComponent<BottomBtnGroup>();
        var treasureBtn = Child(canvas, "TreasureBoxBtn");
        var redDot = treasureBtn.AddComponent<TreasureBoxRedDot>();
        redDot.redDotRoot = Child(treasureBtn, "RedDot");
        redDot.numTF = Child(redDot.redDotRoot, "NumTF").AddComponent<TextMeshProUGUI>();
        var bar = Child(canvas, "CoinsBar");
        bar.SetActive(false); // the scene's references are set before the bar comes alive
        var coinsBar = bar.AddComponent<OutGameCoinsBar>();
        coinsBar.coinsNumTF = Child(bar, "CoinsNumTF").AddComponent<TextMeshProUGUI>();
        coinsBar.diamdonNumTF = Child(bar, "DiamondNumTF").AddComponent<TextMeshProUGUI>();
        bar.SetActive(true);
        Child(canvas, "BuyMoneyBtn").AddComponent<BuyMoneyBtn>();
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
