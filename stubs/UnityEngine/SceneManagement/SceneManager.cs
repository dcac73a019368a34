// Stand-in for UnityEngine.SceneManagement (Unity is not rebuilt): scenes come from the player's scene table (StandIn.Engine.Scenes).
using StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(int index)
        {
            buildIndex = index;
        }

        public int buildIndex { get; private set; }

        public string name
        {
            // The name is made from the build index, not read from a scene. Index reverses this,
            // so only names like Scene3 resolve, and any other name gives -1.
            get { return buildIndex < 0 ? "" : "Scene" + buildIndex; }
        }

        public bool isLoaded
        {
            get { return buildIndex >= 0; }
        }

        public bool IsValid()
        {
            return buildIndex >= 0;
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        // The load happens at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.PendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Index(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.SceneLoads.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(Index(sceneName));
        }

        private static int Index(string sceneName)
        {
            int index;
            return int.TryParse(sceneName.Replace("Scene", ""), out index) ? index : -1;
        }
    }
}
