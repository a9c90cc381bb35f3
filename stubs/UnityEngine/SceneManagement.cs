// Stand-in for Unity's scene loading (UnityEngine.SceneManagement; not the engine): the load happens at
// the end of the frame, through the builder that the player registered with Host.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }
    }
}
