// A plain stand-in for Unity's scene loading: a load is carried out at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.scenesInBuild[sceneBuildIndex]);

        public static void LoadScene(string sceneName) => Engine.pending = sceneName;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Engine.scenesInBuild[sceneBuildIndex]);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(load);
            return load;
        }
    }
}
