// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement).
// It renders nothing: it keeps objects, components and their lifecycle so that the game's scripts run
// outside the editor. Only the members that src/ and the example call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Marks the object destroyed and deactivates it.
        public static void Destroy(Object obj)
        {
            // This takes effect at once, unlike Unity, which delays destruction to the end of the
            // current frame.
            GameObject gameObject = obj as GameObject;
            gameObject._destroyed = true;
            gameObject.SetActive(false);
        }

        // Without scenes there is nothing to keep the object across.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        private List<Component> _components = new List<Component>();
        private HashSet<Component> _awoken = new HashSet<Component>();
        private HashSet<Component> _enabled = new HashSet<Component>();
        internal bool _destroyed = false;

        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            _components.Add(component);
            if (activeSelf)
            {
                Run(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in _components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || (value && _destroyed))
            {
                return;
            }

            activeSelf = value;
            foreach (Component component in _components.ToArray())
            {
                if (value)
                {
                    Run(component);
                }
                else if (_enabled.Remove(component))
                {
                    Call(component, "OnDisable");
                }
            }
        }

        // Awake, OnEnable and Start the first time, OnEnable after that; a Destroy stops what follows.
        private void Run(Component component)
        {
            if (_awoken.Add(component))
            {
                Call(component, "Awake");
            }
            if (_destroyed || !activeSelf)
            {
                return;
            }

            _enabled.Add(component);
            Call(component, "OnEnable");
            // Start runs in the same call as OnEnable, whereas Unity runs it just before the
            // component's first Update.
            if (!_destroyed && activeSelf && !component._started)
            {
                component._started = true;
                Call(component, "Start");
            }
        }

        private static void Call(Component component, string method)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.GetParameters().Length == 0)
            {
                info.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        internal bool _started = false;

        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end at once: nothing here waits.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The delay is ignored, unlike Unity, where a yielded WaitForSeconds holds the coroutine
        /// for that much scaled time.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in memory and are lost when the process ends, unlike Unity, which
        /// stores PlayerPrefs on disk.
        /// </summary>
        private static Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return _ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _ints[key] = value;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RectTransform : Component
    {
        /// <summary>
        /// This is a Vector2 here; in Unity localPosition is a Vector3, and rect can only be read.
        /// </summary>
        public Vector2 localPosition;
        public Rect rect;
    }

    public class Sprite : Object
    {
        public Rect rect;

        public Sprite(float width, float height)
        {
            rect = new Rect(width, height);
        }
    }

    public class Animator : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        // Sizes this object's RectTransform to the sprite.
        public void SetNativeSize()
        {
            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            if (sprite != null && rectTransform != null)
            {
                rectTransform.rect = sprite.rect;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace and call nothing in it.
    public static class SceneManager
    {
    }
}
