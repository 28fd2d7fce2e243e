/*
 * Drives the Welcome scene's start-up through LoadWelcome and checks its effects on VoManger data,
 * the Canvas buttons, the shared log and the fake licence server. The server's requests only
 * arrive once AnswerRequests is called. Save and load are checked by writing through VoManger.Save
 * and reading back with LoadOrInitNew. The last three tests pin down CopyEngineFacade.NOTIFY:
 * listener order, edits made during a broadcast, and broadcasts held until the next Step.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// The Welcome scene: start-up (J01), the saved run (J02, J62), the licence check (J04), analytics (J63).
public class WelcomeTests : GameTest
{
    /// <summary>
    /// Builds a bare building record; only its type and safe-house flag matter to these tests.
    /// </summary>
    private static BuildingVo Building(string type, bool safeHouse)
    {
        return new BuildingVo { metaBuildingType = type, isSetAsSafeHouse = safeHouse };
    }

    [Fact]
    public void J01_InitHelperRegistersMediatorsLoadsTextsAndKeepsSoundManagerOnce()
    {
        LoadWelcome();

        Assert.Equal("激活码无效", Text("Error_06"));
        var soundManager = SoundManger.instance;
        Assert.NotNull(soundManager);
        // The init helper is expected to be gone once start-up has run.
        Assert.Null(Find<CopyEngineInitHelper>());
        int changes = 0;
        // Counts change broadcasts from here on. If each load left its own mediator listening,
        // moving the safe house once would raise the count to two.
        CopyEngineFacade.NOTIFY.AddListener("nofiy::BuilidingVoSafeHouseChange", () => changes++);

        // A second load, which the sound manager must survive as the same single instance.
        LoadWelcome();
        // A mediator's listener is live, once: GameScenLogicMediator moves the safe house.
        var map = VoManger.instance.mapVo;
        map.allBuildingVoList.Add(Building("SafeHouse", true));
        map.currentEnterBuildVo = Building("Demo", false);
        map.allBuildingVoList.Add(map.currentEnterBuildVo);
        CopyEngineFacade.NOTIFY.Broadcast("notify::CallToMoveSafeHouse");

        // The flag moves from the old safe house to the building the player is in.
        Assert.Equal(new[] { false, true }, map.allBuildingVoList.Select(b => b.isSetAsSafeHouse));
        Assert.Equal(1, changes);
        Assert.Same(soundManager, SoundManger.instance);
        Assert.Single(Object.FindObjectsOfType<SoundManger>());
    }

    [Fact]
    public void J02_FreshStartRegistersHidesLoadGameAndStartsLoginCheck()
    {
        // Cleared so that the login request checked at the end can only come from this start-up.
        licenceServer.Received.Clear();
        LoadWelcome();

        Assert.False(VoManger.instance.gameVo.isValidData);
        Assert.False(GameObject.Find("Canvas").transform.Find("LoadGameBtn").gameObject.activeSelf);
        Assert.Contains("ReYun Game_Register", Log);
        Assert.Contains("ReYun Game_Login", Log);
        // A fresh start marks the app as no longer brand new, which the saved-run test below
        // relies on to skip registration.
        Assert.True(VoManger.instance.appVo.isNotBrandNew);
        // The login request reaches the server only when pending requests are answered.
        AnswerRequests();
        Assert.Contains("/login/open", licenceServer.Received);
    }

    [Fact]
    public void J02_SavedRunShowsLoadGameAndEntersTheSafeHouseWithoutRegistering()
    {
        var saved = VoManger.instance;
        saved.appVo.isNotBrandNew = true;
        saved.gameVo.isValidData = true;
        saved.mapVo.allBuildingVoList.Add(Building("Demo", false));
        saved.mapVo.allBuildingVoList.Add(Building("SafeHouse", true));
        saved.Save();

        LoadWelcome();

        // LoadWelcome reads the save into a new VoManger instead of keeping the one that wrote it.
        Assert.NotSame(saved, VoManger.instance);
        Assert.True(GameObject.Find("Canvas/LoadGameBtn").activeSelf);
        // Start-up enters the building flagged as safe house, not the first one in the list.
        Assert.Equal("SafeHouse", VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType);
        Assert.DoesNotContain("Game_Register", Log);
        Assert.Contains("ReYun Game_Login", Log);
    }

    [Fact]
    public void J04_LicenceServerRefusesTheStartAndEveryKey()
    {
        LoadWelcome();
        AnswerRequests();
        var login = Find<LoginVerifyLogic>();
        // After the refused start, the key panel is shown and the loading overlay is hidden.
        Assert.True(login.cdKeyPanel.activeSelf);
        Assert.False(login.loadingOverlay.activeSelf);

        // Both a well-formed key and an empty one go to the server, and each is answered before
        // the next is sent.
        foreach (var key in new[] { "ABCD-1234", "" })
        {
            login.cdKeyInputTF.text = key;
            login.OnClickVerifyCDKeyBtn();
            AnswerRequests();
        }

        // Each refusal shows the Error_06 text in red, so two keys give two such messages.
        Assert.Equal(2, ShownMessages().Count(m => m == "<color=red>" + Text("Error_06")));
        Assert.False(VoManger.instance.appVo.isAllowLogin);
        Assert.NotNull(Find<LoginVerifyLogic>());
    }

    [Fact]
    public void J62_SaveIsEncryptedAndLoadsObscuredValuesAndRelinksSlotsToTheWornBagItem()
    {
        var vo = VoManger.instance;
        vo.appVo.coins = 120;
        vo.gameVo.hungryCostPercent = 0.5f;
        vo.gameVo.isValidData = true;
        // Two items of the same type, told apart by durability, so the check after loading can
        // tell which one the weapon slot points at.
        var spare = ItemVo.GetNewOne("Item4002");
        spare.durability = 10;
        var worn = ItemVo.GetNewOne("Item4002");
        worn.durability = 90;
        worn.isWear = true;
        vo.playerVo.bagList.AddRange(new[] { spare, worn });
        vo.playerVo.weaponList[0] = worn;
        vo.Save();

        var bytes = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "game.save"));
        // The file must not hold the field name as readable UTF-8, so the saved data cannot be
        // read as plain text.
        Assert.DoesNotContain("bagList", Encoding.UTF8.GetString(bytes));
        VoManger.LoadOrInitNew();

        var loaded = VoManger.instance;
        // The casts read the obscured values back as plain numbers.
        Assert.Equal(120, (int)loaded.appVo.coins);
        Assert.Equal(0.5f, (float)loaded.gameVo.hungryCostPercent);
        Assert.True(loaded.gameVo.isValidData);
        // After loading, the slot must refer to the worn bag item itself, not to the spare at
        // index 0 or a separate copy.
        Assert.Same(loaded.playerVo.bagList[1], loaded.playerVo.weaponList[0]);
        Assert.Equal(90, loaded.playerVo.weaponList[0].durability);
    }

    [Fact]
    public void J63_EveryStatisticsCallReachesBothAnalyticsServices()
    {
        GameStatistics.instance.CustomEvent("gameStart", new Dictionary<string, string> { { "index0", "Item8001" } });

        Assert.Contains("ReYun Game_SetEvent", Log);
        Assert.Contains("Analytics CustomEvent gameStart index0=Item8001", Log);
    }

    [Fact]
    public void NotifyCallsListenersInOrderAndSurvivesRemovalDuringBroadcast()
    {
        var calls = new List<string>();
        // Kept as a variable so the first listener can remove it by the same delegate.
        System.Action second = () => calls.Add("second");
        CopyEngineFacade.NOTIFY.AddListener("test", () =>
        {
            calls.Add("first");
            CopyEngineFacade.NOTIFY.RemoveListener("test", second);
            CopyEngineFacade.NOTIFY.AddListener("test", () => calls.Add("added"));
        });
        CopyEngineFacade.NOTIFY.AddListener("test", second);
        CopyEngineFacade.NOTIFY.AddListener<string>("test", s => calls.Add("with " + s));

        // Runs "first", which removes second and adds a new listener; neither second nor the new
        // listener runs during this broadcast.
        CopyEngineFacade.NOTIFY.Broadcast("test");
        // The string overload reaches only the listener with a string parameter.
        CopyEngineFacade.NOTIFY.Broadcast("test", "x");
        // The listener added earlier now runs after "first". The one "first" adds again this time
        // does not run yet, so "added" appears once.
        CopyEngineFacade.NOTIFY.Broadcast("test");

        Assert.Equal(new[] { "first", "with x", "first", "added" }, calls);
    }

    [Fact]
    public void LaterBroadcastArrivesAfterTheCurrentCallChain()
    {
        int received = 0;
        CopyEngineFacade.NOTIFY.AddListener("later", () => received++);

        // LaterBroadcast delivers nothing during the call; the listener runs only after the next
        // Step.
        CopyEngineFacade.NOTIFY.LaterBroadcast("later");
        Assert.Equal(0, received);
        Step();

        Assert.Equal(1, received);
    }

    [Fact]
    public void MissingTextGivesItsKey()
    {
        LoadWelcome();

        Assert.Equal("No_Such_Key", Text("No_Such_Key"));
    }
}
