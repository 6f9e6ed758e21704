// Stand-in for Unity's scene management; PlayerLoop builds and swaps the scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return PlayerLoop.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the next frame: the old scene's objects go, the new one is built.</summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = PlayerLoop.sceneName };
        }
    }
}
