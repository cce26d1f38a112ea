// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement) and its
// Standard Assets MotionBlur: only the members the game's scripts call, plus Engine, through which
// the host opens the build settings, runs frames and delivers collisions. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop: the objects of the active scene, their coroutines, frames and triggers.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static string[] scenes;
        internal static Action<string> build;

        /// <summary>Takes the build settings and the host's scene builder, then opens the first scene.</summary>
        internal static void Open(string[] buildSettings, Action<string> builder)
        {
            scenes = buildSettings;
            build = builder;
            SceneManager.loads.Clear();
            SceneManager.Activate(scenes[0]);
        }

        /// <summary>
        /// One frame: Update on the enabled behaviours of active objects, then the coroutines of active
        /// objects resume, then scene loads advance.
        /// </summary>
        internal static void Frame(float length)
        {
            Time.deltaTime = length * Time.timeScale;
            Broadcast("Update");
            foreach (var routine in routines.ToArray())
            {
                var wait = routine.body.Current as WaitForSeconds;
                if (wait != null && (wait.seconds -= Time.deltaTime) > 0)
                {
                    continue;
                }
                if (!routine.owner.gameObject.activeSelf || !routine.body.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
            SceneManager.Advance();
        }

        /// <summary>other enters the trigger zone: OnTriggerEnter on the zone's scripts, if it is active.</summary>
        internal static void Trigger(GameObject zone, Collider other)
        {
            if (zone.activeSelf)
            {
                foreach (var component in zone.components.ToArray())
                {
                    Send(component, "OnTriggerEnter", other);
                }
            }
        }

        /// <summary>Calls message on each enabled behaviour of the active objects.</summary>
        internal static void Broadcast(string message)
        {
            foreach (var behaviour in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()))
            {
                if (behaviour.gameObject.activeSelf && behaviour.enabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, args);
            }
        }
    }

    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the active scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public string tag { get { return gameObject.tag; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; Engine.Frame resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add((this, routine));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("application: quit");
            if (quitting != null)
            {
                quitting();
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("application: open " + url);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public class Sprite : Object { }

    public class SerializeField : Attribute { }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>
    /// Loads finish in a later frame: LoadScene in the next one, LoadSceneAsync after its progress has
    /// risen to 1 over eight frames. The loaded scene becomes active and the host builds it.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<(AsyncOperation operation, string name, float step)> loads = new List<(AsyncOperation, string, float)>();
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            Load(sceneName, 1);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(Engine.scenes[sceneBuildIndex], 1);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Load(sceneName, 0.125f);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Load(sceneName, 0.125f);
        }

        static AsyncOperation Load(string sceneName, float step)
        {
            var operation = new AsyncOperation();
            loads.Add((operation, sceneName, step));
            return operation;
        }

        internal static void Advance()
        {
            foreach (var load in loads.ToArray())
            {
                load.operation.progress = Math.Min(1, load.operation.progress + load.step);
                if (load.operation.progress >= 1)
                {
                    loads.Remove(load);
                    load.operation.isDone = true;
                    Activate(load.name);
                }
            }
        }

        /// <summary>The old scene's objects and coroutines go; the host builds the new one; Start runs on its scripts.</summary>
        internal static void Activate(string sceneName)
        {
            Engine.objects.Clear();
            Engine.routines.Clear();
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(Engine.scenes, sceneName) };
            Engine.build(sceneName);
            Engine.Broadcast("Start");
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>A camera effect; only its settings are kept.</summary>
    public class MotionBlur : UnityEngine.MonoBehaviour
    {
        public float blurAmount;
    }
}
