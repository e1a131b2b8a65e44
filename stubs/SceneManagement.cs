// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): the active scene's
// name, and loading a scene, which the host builds through Engine.Scenes at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
