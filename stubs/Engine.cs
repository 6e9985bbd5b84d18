// Stand-in for the Unity engine's player loop and scene loading, not Unity itself: it runs the
// frames, sends the scripts their messages, keeps Invoke, coroutines and delayed Destroy on the
// scaled clock, and builds the scenes that the host program registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static bool fixedStep;
        internal static string nextScene;
        internal static AsyncOperation loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Waiting> waiting = new List<Waiting>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double time;
        static int frame;
        static bool building;

        // An Invoke, a coroutine or a delayed Destroy: due on the scaled clock, and not before the
        // frame after the one that asked for it.
        class Waiting
        {
            public Object owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        public static GameObject[] Objects
        {
            get { return objects.ToArray(); }
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        // Starts anew: every object gone, the clock at zero. PlayerPrefs stay, as on a device.
        public static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                Destroy(go);
            }
            waiting.Clear();
            Input.down.Clear();
            nextScene = null;
            loading = null;
            time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        // Destroys the open scene's objects, except those kept by DontDestroyOnLoad, builds the
        // named scene with its own lighting (neither scene holds fog or a skybox), then wakes its
        // active objects.
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.WriteLine("Scene '" + name + "' is not in the build.");
                return;
            }
            foreach (GameObject go in Objects)
            {
                if (!go.kept)
                {
                    Destroy(go);
                }
            }
            RenderSettings.fog = false;
            RenderSettings.skybox = null;
            building = true;
            build();
            building = false;
            foreach (GameObject go in Objects)
            {
                Wake(go);
            }
        }

        public static void Frame()
        {
            frame++;
            time += frameTime * Time.timeScale;
            Send("Start");
            if (Time.timeScale > 0)
            {
                fixedStep = true;
                Send("FixedUpdate");
                fixedStep = false;
            }
            Send("Update");
            foreach (Waiting w in waiting.ToArray())
            {
                if (w.owner.destroyed)
                {
                    waiting.Remove(w);
                }
                else if (w.frame < frame && time + 1e-6 >= w.due)
                {
                    waiting.Remove(w);
                    if (w.method != null)
                    {
                        Call((MonoBehaviour)w.owner, w.method, null);
                    }
                    else if (w.routine != null)
                    {
                        Resume((MonoBehaviour)w.owner, w.routine);
                    }
                    else
                    {
                        Destroy(w.owner);
                    }
                }
            }
            Send("LateUpdate");
            Input.down.Clear();
            if (loading != null)
            {
                AsyncOperation operation = loading;
                if (operation.progress >= 0.9f && operation.allowSceneActivation)
                {
                    loading = null;
                    operation.progress = 1;
                    operation.isDone = true;
                    Load(operation.scene);
                }
                else
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                }
            }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        internal static void Add(GameObject go)
        {
            objects.Add(go);
        }

        // Awake, once, for the scripts of an active object and its children; not while a scene is
        // being built.
        internal static void Wake(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour script && !script.awoken && !script.destroyed)
                {
                    script.awoken = true;
                    Call(script, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.Children())
            {
                Wake(child.gameObject);
            }
        }

        // Start once before a script's first update; the updates to enabled scripts of active
        // objects, in the order that they were made.
        static void Send(string message)
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour script && script.enabled && !script.destroyed && go.activeInHierarchy && script.started == (message != "Start"))
                    {
                        script.started = true;
                        Call(script, message, null);
                    }
                }
            }
        }

        // Calls a script's method by name, public or not; an exception is printed and the frame
        // goes on, as in Unity.
        internal static void Call(MonoBehaviour script, string name, object arg)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Later(Object owner, string method, IEnumerator routine, float seconds)
        {
            waiting.Add(new Waiting { owner = owner, method = method, routine = routine, due = time + seconds, frame = frame });
        }

        // Runs a coroutine to its next yield: null resumes it the next frame, WaitForSeconds after
        // that much scaled time.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    WaitForSeconds wait = routine.Current as WaitForSeconds;
                    Later(owner, null, routine, wait == null ? 0 : wait.seconds);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        internal static void DestroyLater(Object obj, float seconds)
        {
            Later(obj, null, null, seconds);
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in go.transform.Children())
                {
                    Destroy(child.gameObject);
                }
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}
