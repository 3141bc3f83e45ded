// Stand-in for the Unity engine, which can't be had here: only the types and members that src/ calls,
// doing their work in memory (objects, lifecycle, coroutines, invokes, prefs). No rendering, physics,
// sound output or editor. The host's part (the player loop, input and triggers) is the Host class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unity runs Awake and OnEnable inside SetActive when an object is switched on; this stub
        /// only sets the flag, and Awake waits for the next Host frame.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unlike Unity, which runs Awake on an active object during AddComponent, this stub leaves
        /// Awake to the next Host frame or scene load.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Transform
    {
        public GameObject gameObject { get; internal set; }
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The first T on an active object, enabled or not.
        public static T FindObjectOfType<T>() => Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Timer
        {
            public double at, rate = -1;
            public IEnumerator routine;
            public string method;
        }

        internal bool awoken, started;
        readonly List<Timer> timers = new List<Timer>();

        public static void print(object message) => Debug.Log(message);

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine) => Step(Add(new Timer { routine = routine }));
        public void StopAllCoroutines() => timers.RemoveAll(t => t.routine != null);
        public void Invoke(string method, float delay) => Add(new Timer { method = method, at = Time.now + delay });
        public void InvokeRepeating(string method, float delay, float rate) => Add(new Timer { method = method, at = Time.now + delay, rate = rate });

        Timer Add(Timer timer)
        {
            timers.Add(timer);
            return timer;
        }

        void Step(Timer timer)
        {
            if (timer.method != null)
            {
                if (timer.rate < 0) timers.Remove(timer); else timer.at += timer.rate;
                Call(timer.method);
            }
            else if (timer.routine.MoveNext()) timer.at = Time.now + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0);
            else timers.Remove(timer);
        }

        internal void RunTimers()
        {
            foreach (var timer in timers.ToArray())
                if (timers.Contains(timer) && timer.at <= Time.now) Step(timer);
        }

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider : Component { }
    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Needs no clip, and isPlaying stays true afterwards, whereas in Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Sprite
    {
        public string name;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }
    }

    public static class Resources
    {
        // A sprite is there when Resources/NAME.png was copied beside the build.
        public static T Load<T>(string path) where T : Sprite, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
    }

    public static class Time
    {
        public static float timeScale = 1;
        internal static double now;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for this run, unlike Unity, which writes prefs to disk so they
        /// outlast the process.
        /// </summary>
        internal static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Application
    {
        /// <summary>
        /// Only logs and records the URL for Host.LastUrl; unlike Unity, no browser or app is
        /// opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            Host.LastUrl = url;
        }
        /// <summary>
        /// Only logs and sets Host.QuitAsked; unlike Unity's player, nothing exits.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Quit");
            Host.QuitAsked = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Social
    {
        /// <summary>
        /// Null until assigned here, unlike Unity, which supplies a default platform, so localUser
        /// and the UI calls throw before anything sets it.
        /// </summary>
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    /// <summary>
    /// The host's part, not the engine's API: what Unity's player loop, scene list, input and physics
    /// hand the scripts. The example and the tests drive the game through it.
    /// </summary>
    public static class Host
    {
        const double FrameTime = 1.0 / 32;
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.saved;
        public static string LastUrl;
        public static bool QuitAsked;

        public static void Register(string scene, Action build) => builders[scene] = build;

        // The key is down for the next frame.
        public static void Press(KeyCode key) => Input.down = key;

        public static void Enter(GameObject zone, GameObject other) => Trigger(zone, other, "OnTriggerEnter");
        public static void Exit(GameObject zone, GameObject other) => Trigger(zone, other, "OnTriggerExit");
        static void Trigger(GameObject zone, GameObject other, string message)
        {
            foreach (var behaviour in zone.GetComponents<MonoBehaviour>()) behaviour.Call(message, other.GetComponent<Collider>());
        }

        // Runs frames for that many seconds; zero runs one frame that takes no time.
        public static void Wait(double seconds)
        {
            do
            {
                var step = Math.Min(FrameTime, seconds);
                seconds -= step;
                Frame(step);
            } while (seconds > 0);
        }

        static void Frame(double step)
        {
            StartNew();
            foreach (var behaviour in Live()) if (behaviour.started) behaviour.Call("Update");
            Input.down = null;
            Time.now += step * Time.timeScale;
            foreach (var behaviour in Behaviours()) behaviour.RunTimers();
            // What the frame switched on starts before its first Update.
            StartNew();
        }

        static void StartNew()
        {
            Wake();
            foreach (var behaviour in Live())
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
        }

        internal static void Wake()
        {
            foreach (var behaviour in Behaviours())
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
        }

        static MonoBehaviour[] Behaviours() => Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
        static IEnumerable<MonoBehaviour> Live() => Behaviours().Where(b => b.awoken && b.enabled && b.gameObject.activeInHierarchy);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        // Replaces the current objects with those the host registered under that name; none loads empty.
        public static void LoadScene(string name)
        {
            // Unlike Unity, which loads the scene in the next frame, this stub swaps the objects
            // at once, and an unregistered name leaves an empty scene where Unity logs an error
            // and loads nothing.
            active = name;
            Host.Objects.Clear();
            if (Host.builders.TryGetValue(name, out var build)) build();
            Host.Wake();
        }
    }
}
