// Stand-in for the Unity engine: time, screen, camera, saved preferences, resources, application,
// log, audio and animation. There is no speaker here: sounds and music are written to the output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        /// <summary>Game time in seconds; it stands still while timeScale is 0.</summary>
        public static float time => (float)now;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>An orthographic camera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Disabled cameras are not skipped here, unlike Unity, which gives the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1f) * Screen.width / 2f, ((p.y - c.y) / orthographicSize + 1f) * Screen.height / 2f, p.z);
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;
    }

    /// <summary>Kept in memory and, where the host names a file, saved there on each Set.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under the path; a component is looked up on a prefab.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!Engine.resources.TryGetValue(path, out Object asset)) return null;
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Output("open url: " + url);
        /// <summary>
        /// Only a flag is set here for the host to read, unlike Unity, which closes the built
        /// player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output("log: " + message);
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() => Engine.Output($"music: {clip?.name}, volume {volume.ToString(CultureInfo.InvariantCulture)}{(loop ? ", looped" : "")}");

        /// <summary>
        /// The position is ignored and a line is written, while Unity plays the clip at that point
        /// in the world.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Output("sound: " + clip.name);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        /// <summary>The clip the host set to play on layer 0.</summary>
        public AnimationClip clip;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            layerIndex == 0 && clip != null ? new[] { new AnimatorClipInfo { clip = clip } } : new AnimatorClipInfo[0];
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// The build index is always 0 here, unlike Unity, which gives the scene that is actually
        /// active.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { buildIndex = 0 };

        internal static void Loaded()
        {
            Action<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers != null)
                Engine.Invoke(() => handlers(GetActiveScene(), LoadSceneMode.Single));
        }

        internal static void Clear() => sceneLoaded = null;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float current;

        /// <summary>Kept between minValue and maxValue, and whole when wholeNumbers is set.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Math.Max(minValue, Math.Min(maxValue, value));
                current = wholeNumbers ? (float)Math.Round(v) : v;
            }
        }
    }
}
