// Stand-in for the Unity engine: UI images and texts, and scene loading, which only records the index.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int loaded;

        public static void LoadScene(int sceneBuildIndex) => loaded = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = loaded };
    }
}
