// Stand-in for UnityEngine.SceneManagement (not Unity's code): a load finishes at the end of the frame,
// when the old scene's objects are destroyed and the host builds the new one.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineStandIn.activeScene };
        public static void LoadScene(string sceneName) => EngineStandIn.pendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
