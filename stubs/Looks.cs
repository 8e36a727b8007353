// Stand-in for Unity (UnityEngine): renderers, materials, text, animation, sound, camera, screen, GUI and gizmos.
// They hold their state and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Texture : Object {
    }

    public class Sprite : Object {
    }

    public class Font : Object {
        public Material material;
    }

    public class Material : Object {
        readonly Dictionary<string, float> values;

        public Color color = Color.white;
        public Texture mainTexture;

        public Material() {
            values = new Dictionary<string, float>();
        }

        internal Material(Material source) {
            values = new Dictionary<string, float>(source.values);
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0;
        public void SetFloat(string name, float value) => values[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetInt(string name, int value) => SetFloat(name, value);
    }

    // Keywords are one global set.
    public static class Shader {
        static readonly HashSet<string> keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword) => keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    /// <summary>
    /// A plain Renderer can be added here, but in Unity Renderer is abstract, so AddComponent needs
    /// a concrete kind such as MeshRenderer.
    /// </summary>
    public class Renderer : Component {
        bool own;

        public bool enabled = true;
        public Material sharedMaterial;

        // The renderer's own copy of its shared material, made on first use.
        public Material material {
            get {
                if (!own) {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    own = true;
                }
                return sharedMaterial;
            }
            set {
                sharedMaterial = value;
                own = true;
            }
        }
    }

    public enum TextAnchor {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    // A Renderer comes with it.
    public class TextMesh : Component {
        public string text = string.Empty;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
    }

    public class GUIText : Component {
        public string text = string.Empty;
    }

    public enum WrapMode {
        Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8
    }

    public class AnimationClip : Object {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState {
        internal string name;
        internal AnimationClip clip;
        public float speed = 1;
    }

    // Enumerating it gives the state of each clip.
    public class Animation : Component, IEnumerable {
        readonly List<AnimationState> states = new List<AnimationState>();
        string playing;

        public bool isPlaying => playing != null;

        public void AddClip(AnimationClip clip, string newName) {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public AnimationClip GetClip(string name) => states.FirstOrDefault(s => s.name == name)?.clip;

        /// <summary>
        /// The clip never ends here, so isPlaying stays true until Stop or another Play; in Unity a
        /// clip that does not loop stops by itself after its length.
        /// </summary>
        public bool Play(string name) {
            if (GetClip(name) == null) {
                return false;
            }
            playing = name;
            return true;
        }

        public void Stop() {
            playing = null;
        }

        public bool IsPlaying(string name) => playing == name;

        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
    }

    public class AudioSource : Component {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays playing until Stop; Unity's source also stops by itself when a clip that does not
        /// loop runs out.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays playing until Stop; Unity's system also stops by itself when it does not loop and
        /// its duration is over.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Screen {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Component {
        /// <summary>
        /// The field of view is fixed at Unity's default of 60 degrees. Camera.main below ignores
        /// tags, unlike Unity's, which needs the MainCamera tag.
        /// </summary>
        const float fieldOfView = 60;

        // The first active camera.
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A plain perspective projection: pixels from the bottom left, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + p.x / p.z * focal, Screen.height / 2f + p.y / p.z * focal, p.z);
        }
    }

    public class GUIContent {
        public string text;

        public GUIContent(string text) {
            this.text = text;
        }
    }

    public class GUIStyle {
        public int fontSize = 12;

        /// <summary>
        /// The size is only estimated from the character count: "Hello" at size 12 gives 30 by
        /// 14.4. Unity measures the font's glyphs.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * fontSize * 0.5f, fontSize * 1.2f);
    }

    public class GUISkin {
        public GUIStyle label = new GUIStyle();
    }

    // Label keeps what it was asked to draw in drawn, emptied at the start of each frame.
    public static class GUI {
        public static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text) => drawn.Add(new KeyValuePair<Rect, string>(position, text));
    }

    // DrawLine keeps each line in drawn, emptied at the start of each frame.
    public static class Gizmos {
        public static readonly List<(Vector3 from, Vector3 to, Color color)> drawn = new List<(Vector3, Vector3, Color)>();
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add((from, to, color));
    }
}
