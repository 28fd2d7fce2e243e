// The host's part for the new-game and out-game economy jobs: the Welcome screen's box, coins and buy-money
// pieces (added to the loaded Welcome scene's Canvas, as the scene holds them) and the two scenes a new run
// passes through (StoryScene holds the StorySceneFacade; TutorialScene is only loaded here).
using TMPro;
using UnityEngine;
using Code.GUI.Dialogs.Common;
using static WelcomeScene;

public static class NewGameHost
{
    public static void AddWelcomeEconomy()
    {
        var canvas = GameObject.Find("Canvas");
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
        EngineHost.Step(1);
    }

    public static void RegisterRunScenes()
    {
        EngineHost.RegisterScene("StoryScene", () => new GameObject("StorySceneFacade").AddComponent<StorySceneFacade>());
        EngineHost.RegisterScene("TutorialScene", () => { });
    }
}
