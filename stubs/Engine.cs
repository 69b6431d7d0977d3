// Stand-in for Unity: the engine's own state and the player loop that Player.Frame runs
// (Start, Update, coroutines, Invoke, OnGUI, end of frame, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class PendingInvoke
        {
            internal MonoBehaviour target;
            internal string method;
            internal double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Event> events = new List<Event>();
        internal static readonly List<string> drawn = new List<string>();
        internal static string activeScene = string.Empty;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static double time;
        internal static float deltaTime;
        internal static int frame;

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name a behaviour's class declares, most derived first, private ones too.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static bool Call(MonoBehaviour target, string name) { return Call(target, name, null, out _); }

        internal static bool Call(MonoBehaviour target, string name, object argument, out object result)
        {
            result = null;
            MethodInfo[] found = Methods(target.GetType(), name);
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (argument == null ? 0 : 1)) ?? found.FirstOrDefault();
            if (method == null) return false;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            try { result = method.Invoke(target, arguments); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject go in Tree(child.gameObject))
                    yield return go;
        }

        // Runs a change of activity or parent, then OnEnable/OnDisable where activeInHierarchy changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> tree = Tree(root).ToList();
            List<bool> before = tree.Select(go => go.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i]) continue;
                if (!now) coroutines.RemoveAll(c => c.owner.gameObject == tree[i]);
                foreach (MonoBehaviour behaviour in tree[i].GetComponents<MonoBehaviour>().Where(b => b.enabled))
                    Call(behaviour, now ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy || !coroutines.Contains(coroutine))
            {
                coroutines.Remove(coroutine);
                return;
            }
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more)
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            coroutine.waitFrame = frame;
            if (coroutine.wait is WaitForSeconds seconds) coroutine.waitUntil = time + seconds.seconds;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return time >= c.waitUntil - 1e-6;
                case WaitForEndOfFrame _: return false;
                case AsyncOperation operation: return operation.isDone;
                case Coroutine inner: return inner.done;
                default: return frame > c.waitFrame;
            }
        }

        internal static void Frame(float dt)
        {
            frame++;
            deltaTime = dt;
            time += dt;

            bool startedAny;
            do
            {
                startedAny = false;
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.started || !b.isActiveAndEnabled) continue;
                    b.started = startedAny = true;
                    Call(b, "Start", null, out object result);
                    if (result is IEnumerator routine) b.StartCoroutine(routine);
                }
            } while (startedAny);

            CallStarted("Update");

            foreach (Coroutine c in coroutines.Where(Ready).ToList()) Step(c);

            foreach (PendingInvoke invoke in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target && !Call(invoke.target, invoke.method))
                    Debug.LogError("Trying to Invoke method: " + invoke.target.GetType().Name + "." + invoke.method + " couldn't be called.");
            }

            foreach (Event e in events.ToList()) Gui(e);
            drawn.Clear();
            Gui(new Event { type = EventType.Repaint });
            Event.current = null;

            foreach (Coroutine c in coroutines.Where(c => c.wait is WaitForEndOfFrame).ToList()) Step(c);

            foreach (Object o in pendingDestroys.ToList()) DestroyNow(o);
            pendingDestroys.Clear();

            if (pendingScene != null) LoadPendingScene();

            Input.EndFrame();
            events.Clear();
        }

        static void Gui(Event e)
        {
            Event.current = e;
            CallStarted("OnGUI");
        }

        static void CallStarted(string message)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        /// <summary>
        /// Unlike Unity, which sends OnDestroy to each destroyed behaviour, this stub sends none; a
        /// behaviour gets only OnDisable, and only if it was active and enabled.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) ChangeHierarchy(go, () => go.active = false);
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject node in Tree(go).ToList())
                {
                    node.destroyed = true;
                    objects.Remove(node);
                    foreach (Component c in node.components) Forget(c);
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.isActiveAndEnabled) Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.target == c);
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            AsyncOperation load = pendingLoad;
            pendingScene = null;
            pendingLoad = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList())
                DestroyNow(root);
            activeScene = name;
            scenes[name]();
            if (load != null) load.isDone = true;
        }

        // Copies a component's fields onto its copy, pointing references inside the copied hierarchy at the copies.
        internal static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            if (source is Transform t)
            {
                var c = (Transform)copy;
                c.localPosition = t.localPosition;
                c.localRotation = t.localRotation;
                c.localScale = t.localScale;
                return;
            }
            if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            // This stub copies every field a behaviour's class declares, private unserialized ones
            // included, where Unity's Instantiate copies only serialized fields and leaves the
            // rest at their defaults.
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    field.SetValue(copy, CopyValue(field.GetValue(source), copies));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out Object mapped) ? mapped : o;
            // Every UnityEvent on the copy is a new empty one, so listeners on the original are
            // not carried over, unlike Unity, whose Instantiate copies the serialized persistent
            // listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(CopyValue(array.GetValue(i), copies), i);
                return result;
            }
            // Other reference values, such as lists or arrays of non-Object elements, are shared
            // between original and copy here, whereas Unity's Instantiate gives the copy its own
            // serialized lists and arrays.
            return value;
        }

        internal static void Reset()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(root);
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            events.Clear();
            drawn.Clear();
            activeScene = string.Empty;
            pendingScene = null;
            pendingLoad = null;
            time = 0;
            deltaTime = 0;
            frame = 0;
            Input.EndFrame();
            Input.ReleaseMouse();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
