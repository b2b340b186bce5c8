// Stands in for the Unity engine's player loop, time, input, scenes and application. Not Unity's code.
// Host is not Unity API: a program or a test builds a scene with new GameObject and AddComponent,
// then runs it a frame at a time, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(GameObject go, double due)> destroys = new List<(GameObject, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static double clock;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        static int frame;
        const double Epsilon = 1e-4;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        /// <summary>
        /// Each call runs FixedUpdate once and then steps every active Rigidbody2D, both skipped
        /// while timeScale is 0, whereas Unity runs FixedUpdate on its own fixed step, zero or more
        /// times a frame.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            List<Component> todo;
            while ((todo = Active(c => !c.awoken)).Count > 0)
            {
                todo.ForEach(Awake);
            }
            foreach (Component c in Active(c => c.awoken && !c.started))
            {
                if (!c.gameObject.activeInHierarchy) continue;
                c.started = true;
                Call(c, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (Rigidbody2D body in Active(c => c is Rigidbody2D))
                {
                    body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                    body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * Time.deltaTime, Vector3.forward) * body.transform.rotation;
                    body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
                    body.angularVelocity /= 1 + body.drag * Time.deltaTime;
                }
            }
            Each("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                if (!co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (frame > co.frame && clock >= co.due - Epsilon) Step(co);
            }
            Each("LateUpdate");
            foreach (var d in destroys.ToArray())
            {
                if (d.due > clock + Epsilon) continue;
                destroys.Remove(d);
                Kill(d.go);
            }
            foreach (KeyCode key in down.Where(k => k.Value <= frame).Select(k => k.Key).ToArray())
            {
                down.Remove(key);
            }
        }

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down[key] = frame + 1;
        }

        public static void Release(KeyCode key) => held.Remove(key);

        public static void SetAxis(string axis, float value) => axes[axis] = value;

        public static GameObject Prefab(GameObject go)
        {
            scene.Remove(go);
            go.transform.children.ForEach(child => Prefab(child.gameObject));
            return go;
        }

        // Empties the scene and the input, and sets the time scale back to 1.
        public static void Reset()
        {
            scene.ToArray().ToList().ForEach(Kill);
            destroys.Clear();
            coroutines.Clear();
            held.Clear();
            down.Clear();
            axes.Clear();
            Time.timeScale = 1;
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void Run(Coroutine co)
        {
            coroutines.Add(co);
            Step(co);
        }

        static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) coroutines.Remove(co);
            co.frame = frame;
            co.due = clock + (co.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static List<Component> Active(Func<Component, bool> which) =>
            scene.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToArray()).Where(which).ToList();

        static void Each(string method)
        {
            foreach (Component c in Active(c => c.started))
            {
                if (c.gameObject.activeInHierarchy) Call(c, method);
            }
        }

        static void Call(Component c, string method)
        {
            var key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            m?.Invoke(c, null);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            scene.Remove(go);
            coroutines.RemoveAll(co => co.owner.gameObject == (object)go);
            go.transform.parent_?.children.Remove(go.transform);
            go.transform.children.ToArray().ToList().ForEach(child => Kill(child.gameObject));
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these ten keys exist, unlike Unity's full KeyCode set.
        /// </summary>
        Return, Escape, Space, Alpha1, Alpha2, C, E, J, K, N
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.down.ContainsKey(key);
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static float GetAxisRaw(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only the quitting event is raised and the process keeps running, unlike Unity's player,
        /// which closes; Program.cs leaves its loop on that event.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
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

        public static void LoadScene(string sceneName)
        {
            active = sceneName;
            // Nothing is loaded: the name is stored and every current object is queued for
            // Host.Frame's destroy pass, where Unity would replace them with the named scene's
            // objects.
            Host.scene.ForEach(go => Object.Destroy(go));
        }
    }
}
