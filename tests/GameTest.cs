using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BestHTTP;
using LicenceServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world: the stand-in engine reset, the game's singletons cleared, an empty data
// folder, a fixed random seed; the console output is captured in `Log`.
public abstract class GameTest : IDisposable
{
    protected static readonly LicenceServerStandIn licenceServer = new LicenceServerStandIn();
    private static readonly string licenceServerAddress = licenceServer.Start();
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        EngineHost.Reset();
        foreach (var field in typeof(VoManger).Assembly.GetTypes()
                     .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                     .Where(f => !f.IsLiteral && !f.IsInitOnly))
        {
            if ((field.Name == "mInstance" || field.Name == "instance") && !field.FieldType.IsValueType)
                field.SetValue(null, null);
            else if (field.Name == "DEV_IS_ALREADY_INIT")
                field.SetValue(null, false);
        }
        EngineHost.DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(1);
        WelcomeScene.licenceServerAddress = licenceServerAddress;
        GameScenes.RegisterAll();
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static void Step(int frames = 1) => EngineHost.Step(frames);

    protected static void RunSeconds(float seconds) => EngineHost.StepSeconds(seconds);

    // Lets the HTTP requests sent so far be answered, then delivers their callbacks.
    protected static void AnswerRequests()
    {
        Assert.True(HTTPRequest.WaitAll(TimeSpan.FromSeconds(10)));
        Step(2);
    }

    protected static void LoadWelcome()
    {
        SceneManager.LoadScene("Welcome");
        Step(2);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // The texts of the fly messages on screen (GUIFlyMsgManger), errors prefixed as the game shows them.
    protected static string[] ShownMessages() => UnityEngine.Object.FindObjectsOfType<GUIFlyMsg>()
        .Where(m => m.gameObject.activeInHierarchy).Select(m => m.msgTF.text).ToArray();

    protected static string Text(string key) => CopyEngineFacade.I18N.GetText(key);

    public void Dispose()
    {
        Console.SetOut(console);
        EngineHost.Reset();
        if (Directory.Exists(EngineHost.DataFolder))
            Directory.Delete(EngineHost.DataFolder, true);
    }
}
