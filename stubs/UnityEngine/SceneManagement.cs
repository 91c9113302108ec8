// Stand-in for UnityEngine.SceneManagement: the scenes are the host's builders (Host.RegisterScene,
// build index = registration order); LoadScene takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string sceneName;
        private readonly int sceneIndex;

        internal Scene(string name, int buildIndex)
        {
            sceneName = name;
            sceneIndex = buildIndex;
        }

        public string name
        {
            get { return sceneName ?? ""; }
        }

        public int buildIndex
        {
            get { return sceneIndex; }
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return StandInWorld.ActiveScene;
        }

        /// <summary>At the end of the frame every root not kept by DontDestroyOnLoad is destroyed
        /// and the scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            StandInWorld.RequestScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            StandInWorld.RequestScene(sceneName);
        }
    }
}
