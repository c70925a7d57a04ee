// Stand-in for the Unity engine: scene loading. A scene is not written: loading "Name" creates a root
// GameObject carrying the component NameScene, after destroying the objects not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { World.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return World.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = World.activeSceneName }; }
    }
}
