// Stand-in for the Unity engine (not the engine itself): the frame loop and the host's side of
// input, screen, time, the data folder and the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static string SceneName;
        // The host builds the named scene's objects.
        public static Action<string> Build;
        public static bool Quitting;
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static string pending;

        public static void Load(string name)
        {
            foreach (GameObject go in Scene)
            {
                go.destroyed = true;
            }
            Scene.Clear();
            destroys.Clear();
            pending = null;
            SceneName = name;
            Build(name);
        }

        // One frame: each Start not yet run, then the host's event for this frame (a tap or a
        // collision, as Unity sends its input and physics events), then each Update, then the
        // destroys, then a pending scene load. Says whether a scene was loaded.
        public static bool Frame(Action hostEvent = null)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in Scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && go.activeInHierarchy && !go.destroyed)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            hostEvent?.Invoke();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.gameObject.destroyed)
                {
                    Call(b, "Update", null);
                }
            }
            foreach (GameObject go in destroys)
            {
                go.destroyed = true;
                Scene.Remove(go);
            }
            destroys.Clear();
            Input.down = Input.up = false;
            if (pending == null)
            {
                return false;
            }
            Load(pending);
            return true;
        }

        // An exception from a script is logged and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour b, string methodName, object value)
        {
            MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Input
    {
        internal static bool down, held, up;

        public static Vector3 mousePosition { get; private set; }

        // The host sets the mouse for the next frame: a press, a move while held or a release.
        public static void Mouse(float x, float y, bool press, bool release)
        {
            mousePosition = new Vector3(x, y, 0);
            down = press;
            up = release;
            held = (held || press) && !release;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public static class Application
    {
        public static string persistentDataPath;

        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
