// Stand-in for Unity's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement).
using UnityEngine;

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text { get; set; } = string.Empty;
        public Color color = Color.black;
    }

    public class Image : MonoBehaviour {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    // Scenes are not written: loading one drops the current scene's objects and leaves the new one empty.
    public static class SceneManager {
        static Scene active;

        public static void LoadScene(int sceneBuildIndex) {
            Engine.Clear();
            active = new Scene { buildIndex = sceneBuildIndex, name = string.Empty };
        }

        public static void LoadScene(string sceneName) {
            Engine.Clear();
            active = new Scene { buildIndex = -1, name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}
