// Stand-in for UnityEngine.SceneManagement (engine): LoadScene runs what the host registered for the scene name.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";

        public static Scene GetActiveScene() => new Scene { name = activeName };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // Done at the call (Unity waits for the end of the frame): every object not kept by DontDestroyOnLoad goes
        // (OnDisable, OnDestroy), then the registered build runs and its objects wake once all exist.
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            foreach (var g in GameObject.all.ToArray())
                if (!g.destroyed && g.tf.parentTf is null && !g.keep) Object.DestroyNow(g);
            activeName = sceneName;
            if (EngineHost.scenes.TryGetValue(sceneName, out var build)) EngineHost.Defer(build);
            else Debug.LogWarning("Scene '" + sceneName + "' is not registered with the host; nothing built.");
        }
    }
}
