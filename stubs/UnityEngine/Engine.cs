// Stand-in for the Unity engine's player loop: it keeps the scene, sends the messages, runs the frames,
// coroutines and invokes, and loads the scene through the start program's scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        // The start program's scene builder: creates the objects of scene 0.
        public static Action SceneBuilder;
        // Field names ("field" or "Class.field") whose object the scene builder created under another name,
        // or the names of the objects of an array field ("first,second,...").
        public static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>();
        // Where Debug.Log, printed alerts and logged exceptions go.
        public static Action<string> Print = Console.WriteLine;
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool loading;
        internal static float unscaledTime;
        internal static int frame;
        static readonly List<Action> nextFrame = new List<Action>();
        static bool sceneRequested;

        public static IEnumerable<GameObject> Objects => objects;

        public static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        // Destroys the scene's objects; all of them, objects kept on load too, for a new session.
        public static void Unload(bool all)
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.gameObject.kept && !all)
                {
                    continue;
                }
                if (b.awoken && b.isActiveAndEnabled)
                {
                    Send(b, "OnDisable");
                }
                Send(b, "OnDestroy");
                b.StopAllCoroutines();
                b.CancelInvoke();
            }
            behaviours.RemoveAll(b => all || !b.gameObject.kept);
            objects.RemoveAll(o => all || !o.kept);
            Camera.current = null;
            nextFrame.Clear();
        }

        public static void LoadScene()
        {
            Unload(false);
            loading = true;
            try
            {
                SceneBuilder?.Invoke();
                SceneFill.FillAll();
            }
            finally
            {
                loading = false;
            }
            // From the roots down, so each script gets one OnEnable: those a script's Awake already woke are passed.
            foreach (var go in objects.ToList())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    go.Wake(true);
                }
            }
        }

        internal static void RequestScene()
        {
            sceneRequested = true;
        }

        public static void Frame()
        {
            if (sceneRequested)
            {
                sceneRequested = false;
                LoadScene();
            }
            var actions = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var a in actions)
            {
                Guard(a);
            }
            frame++;
            // Each frame advances time by exactly FrameTime, however long it really took, and game
            // time is scaled by Time.timeScale. Unity measures the real length of each frame.
            unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var list = behaviours.ToList();
            foreach (var b in list)
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in list)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            foreach (var b in list)
            {
                b.RunInvokes();
            }
            // Triggers are checked after Update and the invokes. Unity runs its physics step,
            // trigger messages included, before Update.
            Triggers(list);
            foreach (var b in list)
            {
                b.StepCoroutines(false);
            }
            foreach (var b in list)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, "LateUpdate");
                }
            }
            foreach (var b in list)
            {
                b.StepCoroutines(true);
            }
            Input.EndFrame();
        }

        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // OnTriggerEnter2D to an object whose enabled collider has begun to overlap another: circles of
        // the colliders' reach, scaled, in the x-y plane.
        static void Triggers(List<MonoBehaviour> list)
        {
            var listening = list.Where(b => b.isActiveAndEnabled && Find(b.GetType(), "OnTriggerEnter2D", 1) != null).Select(b => b.gameObject).Distinct().ToList();
            var colliders = listening.Count == 0 ? new List<Collider2D>() : objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var mine in colliders.Where(c => listening.Contains(c.gameObject)))
            {
                foreach (var other in colliders.Where(c => c.gameObject != mine.gameObject))
                {
                    var d = mine.transform.position - other.transform.position;
                    // Only OnTriggerEnter2D is ever sent, never a Stay or Exit message. Unlike
                    // Unity's 2D physics, neither isTrigger nor a Rigidbody2D is consulted.
                    if (Math.Sqrt(d.x * d.x + d.y * d.y) < Size(mine) + Size(other) && now.Add((mine, other)) && !touching.Contains((mine, other)))
                    {
                        Send(mine.gameObject, "OnTriggerEnter2D", other);
                    }
                }
            }
            touching = now;
        }

        static float Size(Collider2D c)
        {
            var scale = c.transform.lossyScale;
            return c.Reach * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }

        // Calls a message on every script of the object, as Unity's messages reach them.
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, args);
            }
        }

        public static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                var result = m.Invoke(b, args);
                if (result is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
            return true;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int arity)
        {
            if (!methods.TryGetValue((type, name, arity), out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
                }
                methods[(type, name, arity)] = found;
            }
            return found;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log(e);
            }
        }

        internal static void Log(Exception e)
        {
            var lines = e.StackTrace?.Split('\n').Select(l => l.Trim()).ToList();
            var at = lines?.FirstOrDefault(l => !l.StartsWith("at System.") && !l.StartsWith("at UnityEngine.")) ?? lines?.FirstOrDefault();
            // Only the message and one stack line are printed, the first line outside System and
            // UnityEngine frames. Unity logs the whole trace.
            Print(e.GetType().Name + ": " + e.Message + (at == null ? "" : "\n  " + at));
        }

        public static void Quit()
        {
            foreach (var b in behaviours.ToList())
            {
                Send(b, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
            QuitRequested = true;
        }
    }
}
