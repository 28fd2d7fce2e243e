/*
 * Runs the game clock, the vitals tick, timed and state buffs, the buff icon bar, and the light
 * and clock display against the scene built by SafeHouseHost. It checks each through the shared
 * VoManger data. Engine time advances with RunSeconds or Step, or the date jumps directly with
 * AddSecond. Components that poll the date show the jump only once frames have run after it.
 */
using System.Linq;
using Code.Data.Vo.Player.Buff;
using Code.GUI.SceneUI.GameSceneUI.BuffIconBar;
using UnityEngine;
using Xunit;

// Game time, vitals, buffs and light in a scene (issue 10): the tick (J56), the date and buffs (J57), light and clock (J58).
public class GameTimeTests : GameTest
{
    private static PlayerProperty Vitals => VoManger.instance.playerVo.property;
    private static PlayerVo Player => VoManger.instance.playerVo;
    private static GameDateTime Date => VoManger.instance.gameVo.date;

    /// <summary>
    /// Every test here needs the player, game and map data that SafeHouseHost.Build sets up on top
    /// of the fresh world from GameTest.
    /// </summary>
    public GameTimeTests() => SafeHouseHost.Build();

    /// <summary>
    /// Night and Dawn differ from white, red and each other, so a Lerp between any two of them can
    /// be told apart from its ends.
    /// </summary>
    private static readonly Color Night = new Color(0f, 0f, 0.2f), Dawn = new Color(0.5f, 0.5f, 1f);

    /// <summary>
    /// Each call makes a new root object, so components added this way share no transform with each
    /// other.
    /// </summary>
    private static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void J56_EachSecondAdds180GameSecondsAndEvery10sDrainsEnergyAndHunger()
    {
        Add<GameSceneTickLogic>("GameSceneTickLogic");
        // At 9.5 seconds, 9 whole ticks have added 9 × 180 = 1620 game seconds to the 06:00 start,
        // and no 10-second drain has run yet.
        RunSeconds(9.5f);
        Assert.Equal(6 * 3600 + 9 * 180, (int)Date.secondFromStart);
        Assert.Equal(300, (int)Vitals.currentEnergy);

        // The tenth tick lands at 10 seconds: 10 × 180 = 1800. The first drain takes 3 energy and
        // leaves blood alone while hunger still covers its share.
        RunSeconds(1f);
        Assert.Equal(6 * 3600 + 1800, (int)Date.secondFromStart);
        Assert.Equal(297, (int)Vitals.currentEnergy);
        Assert.Equal(294, (int)Vitals.currentHungry);
        Assert.Equal(200, (int)Vitals.currentBlood);
    }

    [Fact]
    public void HungerShortfallComesFromBloodAndBlood0ReportsDeathAndStopsTheClock()
    {
        int deaths = 0;
        Vitals.currentHungry = 2;
        Vitals.currentBlood = 5;
        Add<GameSceneTickLogic>("GameSceneTickLogic");
        CopyEngineFacade.NOTIFY.AddListener("notify::CallToHandlerPlayerDied", () => deaths++);

        // The drain takes the 2 hunger left and the remaining 4 from blood (5 → 1), which is not
        // yet a death.
        RunSeconds(10.5f);
        Assert.Equal(0, (int)Vitals.currentHungry);
        Assert.Equal(1, (int)Vitals.currentBlood);
        Assert.Equal(0, deaths);

        // The second drain needs more than the 1 blood left; blood stops at 0 rather than going
        // negative, and the death notice fires once.
        RunSeconds(10f);
        Assert.Equal(0, (int)Vitals.currentBlood);
        Assert.Equal(1, deaths);
        int stoppedAt = Date.secondFromStart;
        // After the death, three more seconds of frames must add no game time.
        RunSeconds(3f);
        Assert.Equal(stoppedAt, (int)Date.secondFromStart);
    }

    [Fact]
    public void J57_TheDateCountsDayHourMinuteAndNightEnergyAndTimedBuffsComeAndGo()
    {
        // From 06:00, 14 h 1 min lands on 20:01 of day 0, and the night buff Buff002 is then
        // present.
        Date.AddSecond(14 * 3600 + 61);
        Assert.Equal((0, 20, 1), (Date.day, Date.hour, Date.min));
        Assert.True(Player.HasBuff("Buff002"));
        Player.AddBuffVo(new BuffVo { buffID = "Buff001", durationTime = 3600, finishTime = Date.secondFromStart + 3600 });

        // One second short of the finish time keeps Buff001.
        Date.AddSecond(3599);
        Assert.True(Player.HasBuff("Buff001"));
        // 3599 + 28801 = 32400 seconds, which is 9 hours on from 20:01. That gives 05:01 of day 1,
        // past both Buff001's finish and the night.
        Date.AddSecond(8 * 3600 + 1);
        Assert.Equal((1, 5, 1), (Date.day, Date.hour, Date.min));
        Assert.False(Player.HasBuff("Buff002"));
        Assert.False(Player.HasBuff("Buff001"));

        // Emptying energy adds Buff003. Draining further does not add a second copy, and any
        // energy back removes it.
        Vitals.SubEnergy(300);
        Assert.Single(Player.buffVoList, b => b.buffID == "Buff003");
        Vitals.SubEnergy(1);
        Assert.Single(Player.buffVoList, b => b.buffID == "Buff003");
        Vitals.AddEnergy(1);
        Assert.False(Player.HasBuff("Buff003"));
    }

    [Fact]
    public void BuffIconBarShowsAnIconPerBuffWithTheTimeLeftAndDropsEndedOnes()
    {
        var bar = Add<BuffIconBar>("BuffIconBar");
        bar.BuffIconPrefab = Resources.Load<GameObject>("Prefab/GUI/BuffIcon");
        Player.AddBuffVo(new BuffVo { buffID = "Buff001", durationTime = 4 * 3600, finishTime = Date.secondFromStart + 4 * 3600 });
        // Two frames let the bar build its icon for the buff added before it.
        Step(2);
        BuffIconCp[] Icons() => bar.GetComponentsInChildren<BuffIconCp>().Where(i => i.gameObject.activeSelf).ToArray();
        var rest = Assert.Single(Icons());
        Assert.Equal("4" + Text("Common_Hour"), rest.remainTimeTF.text);

        // After 3 of the 4 hours, the bar reads 1 hour left and the cover is filled to 3 / 4 =
        // 0.75.
        Date.AddSecond(3 * 3600);
        RunSeconds(1.1f);
        Assert.Equal("1" + Text("Common_Hour"), rest.remainTimeTF.text);
        Assert.Equal(0.75f, rest.cdCover.fillAmount);

        // A state buff is listed after the timed one, and its icon hides the remaining-time text.
        Vitals.SubEnergy(300);
        Step();
        Assert.Equal(new[] { "Buff001", "Buff003" }, Icons().Select(i => i.vo.buffID));
        Assert.False(Icons()[1].remainTimeTF.gameObject.activeSelf);

        // This reaches Buff001's finish time, so its icon goes and Buff003 stays.
        Date.AddSecond(3600);
        Step();
        Assert.Equal("Buff003", Assert.Single(Icons()).vo.buffID);
    }

    [Fact]
    public void J58_TheLightFollowsTheHourAndTheClockShowsDayTimeAndSun()
    {
        var light = Add<SFRenderer>("Camera");
        var byTime = light.gameObject.AddComponent<ChangeCameraLightByGameTime>();
        (byTime.day, byTime.nightFall, byTime.night, byTime.dayBreak) = (Color.white, Color.red, Night, Dawn);
        var clock = Add<SceneUITimeComponent>("Time");
        (clock.dayTF, clock.timeTF, clock.sunImg) = (Add<CETextField>("DayTF"), Add<CETextField>("TimeTF"), new GameObject("Sun"));
        // At 06:00 of day 0 the light is the day colour, and the sun marker sits at x = −65.
        Step(2);
        Assert.Equal(Color.white, light.ambientLight);
        Assert.Equal(("0", "06:00", -65f), (clock.dayTF.text, clock.timeTF.text, clock.sunImg.transform.localPosition.x));

        // 20:15 is halfway through the dusk blend from day (white) to nightFall (red).
        Date.AddSecond(14 * 3600 + 15 * 60);
        RunSeconds(0.6f);
        Assert.Equal(Color.Lerp(Color.white, Color.red, 0.5f), light.ambientLight);
        Assert.Equal("20:15", clock.timeTF.text);
        // 23:15 is full night.
        Date.AddSecond(3 * 3600);
        Step();
        Assert.Equal(Night, light.ambientLight);
        // Six more hours give 05:15 of day 1, halfway through the blend from night to dayBreak.
        Date.AddSecond(6 * 3600);
        RunSeconds(0.6f);
        Assert.Equal(Color.Lerp(Night, Dawn, 0.5f), light.ambientLight);
        Assert.Equal(("1", "05:15"), (clock.dayTF.text, clock.timeTF.text));
    }

    [Fact]
    public void J58_DevButtonAndSliderSetTheLight()
    {
        var light = Add<SFRenderer>("Camera");
        var button = Add<ChangeDayNightBtn>("DayNightBtn");
        (button.lightCamera, button.dayColor, button.nightColor, button.isDayColor) = (light, Color.white, Dawn, true);
        // Each click toggles between nightColor and dayColor, starting from the day side because
        // isDayColor is true.
        button.OnClickChangeDayNight();
        Assert.Equal(Dawn, light.ambientLight);
        button.OnClickChangeDayNight();
        Assert.Equal(Color.white, light.ambientLight);

        var slider = Add<DayNightChangeSlider>("DayNightSlider");
        slider.lightCamera = light;
        // The slider value is used as the grey level of the ambient light.
        slider.OnSliderValueChange(0.25f);
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f), light.ambientLight);
    }
}
