// Stand-in for the Unity engine (not Unity): time, input, screen, application, logging, camera,
// animator, audio and the plain assets. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime = 1 / 60f;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static int frameCount;
        public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : unscaledDeltaTime * timeScale;
    }

    public enum KeyCode { Space = 32, LeftControl = 306 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);
        /// <summary>Host: the first finger is in this phase at this point during the next frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position) => touches = new[] { new Touch { phase = phase, position = position } };

        internal static void EndFrame()
        {
            down.Clear();
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        static Application() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        /// <summary>The folder named by the PERSISTENT_DATA_PATH variable, else one in the user's local data.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EndlessRunner")).FullName;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManager.LoadScene(name);
            return Engine.pendingLoad = new AsyncOperation();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Plays no art: each trigger starts its clip, whose events call functions on the object by
    /// SendMessage at their times. The clips are scene data.</summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        /// <summary>Host: the events of each trigger's clip; the clip under "" plays when the animator starts.</summary>
        public Dictionary<string, (float time, string function)[]> clips = new Dictionary<string, (float, string)[]>();
        /// <summary>Host: as Unity's unscaled update mode, for UI that animates while time stands.</summary>
        public bool unscaledTime;
        List<(float time, string function)> playing = new List<(float, string)>();
        float clipTime;

        public static int StringToHash(string name)
        {
            names[name.GetHashCode()] = name;
            return name.GetHashCode();
        }

        public void SetTrigger(string name)
        {
            if (!clips.TryGetValue(name, out var events)) return;
            playing = events.ToList();
            clipTime = 0;
        }

        public void SetTrigger(int id) => SetTrigger(names[id]);
        public void SetBool(string name, bool value) { }

        internal override void Cloned() => playing = new List<(float, string)>();

        void Start() => SetTrigger("");

        void Update()
        {
            clipTime += unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            foreach (var e in playing.Where(e => e.time <= clipTime).ToArray())
            {
                playing.Remove(e);
                gameObject.SendMessage(e.function);
            }
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool isPlaying { get; private set; }
        /// <summary>Host: the clips played so far by PlayOneShot.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public enum TextAnchor { MiddleCenter = 4, MiddleRight = 5 }
}
