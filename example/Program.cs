// Starts the game as the engine would: sets the folders, starts the licence server stand-in, loads the first
// scene "Welcome", runs a few game seconds and prints what the game logged and shows.
using System;
using System.Linq;
using BestHTTP;
using LicenceServer;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // The server is started and its address stored before RegisterAll and the first LoadScene,
        // because WelcomeScene.Build copies licenceServerAddress into
        // LoginVerifyLogic.serverAddress while the scene is built; a static string set any later
        // would leave that field null.
        var licenceServer = new LicenceServerStandIn();
        WelcomeScene.licenceServerAddress = licenceServer.Start();
        GameScenes.RegisterAll();

        Console.WriteLine("== Welcome scene, data folder " + Application.persistentDataPath);
        SceneManager.LoadScene("Welcome");
        RunFor(1f);
        Show();

        Console.WriteLine("== A registered mediator answers its notice: tool slot 2 picked");
        // The argument is an int, so CENotifyCenter hands it only to listeners added as
        // Action<int> under this name, in the order they were added; listeners of that name with
        // other argument types are passed over.
        CopyEngineFacade.NOTIFY.Broadcast("notify::ChoiceToolsDialogClickLeftIcon", 2);
        Console.WriteLine("selected tool slot: " + VoManger.instance.blackBoard.choiceToolSelectIndex);

        Console.WriteLine("== A CD key is typed and verified");
        var loginVerify = UnityEngine.Object.FindObjectOfType<LoginVerifyLogic>();
        loginVerify.cdKeyInputTF.text = "ABCD-1234";
        loginVerify.OnClickVerifyCDKeyBtn();
        RunFor(1f);
        Show();

        Console.WriteLine("== Welcome loaded again in the same process");
        SceneManager.LoadScene("Welcome");
        RunFor(1f);
        Show();
        licenceServer.Stop();
    }

    // Steps frames while the login requests are answered by the server stand-in.
    private static void RunFor(float seconds)
    {
        // One frame is stepped first, then up to five seconds of real time are spent waiting on
        // the pending HTTP requests, and only then are the game seconds stepped, so the answers
        // are in before the frames that read them.
        EngineHost.Step();
        HTTPRequest.WaitAll(TimeSpan.FromSeconds(5));
        EngineHost.StepSeconds(seconds);
    }

    private static Transform Canvas(string path)
    {
        // transform.Find gives null for a missing path; the CD-key lookup in Show guards with ?.
        // and prints false in that case.
        return GameObject.Find("Canvas").transform.Find(path);
    }

    private static void Show()
    {
        var vo = VoManger.instance;
        Console.WriteLine("texts loaded: Error_06 = " + CopyEngineFacade.I18N.GetText("Error_06"));
        // Only the file's existence and size under persistentDataPath are shown; its contents are
        // not read.
        var save = new System.IO.FileInfo(System.IO.Path.Combine(Application.persistentDataPath, "game.save"));
        Console.WriteLine("save file: " + (save.Exists ? save.Length + " bytes, encrypted" : "none"));
        Console.WriteLine("sound manager kept: " + (SoundManger.instance != null));
        Console.WriteLine("saved run valid: " + vo.gameVo.isValidData + ", load-game button shown: " +
                          Canvas("LoadGameBtn").gameObject.activeSelf);
        Console.WriteLine("login allowed: " + vo.appVo.isAllowLogin + ", CD-key panel shown: " +
                          (Canvas("LoginVerify/CDKeyPanel")?.gameObject.activeSelf ?? false));
        // Only messages whose own object is active are listed, joined with " | "; when none are,
        // the label is printed with nothing after it.
        var shown = UnityEngine.Object.FindObjectsOfType<GUIFlyMsg>().Where(m => m.gameObject.activeSelf)
            .Select(m => m.msgTF.text);
        Console.WriteLine("fly messages shown: " + string.Join(" | ", shown));
    }
}
