// Stand-in for the game engine's player loop: what the host calls to run the scripts. Messages
// reach the scripts' own methods by name; time is simulated and advances only when the host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Action> nextFrame = new List<Action>();
        private static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        private static float fixedTimeLeft;
        internal static int frame;
        internal static KeyCode keyDown = KeyCode.None;

        /// <summary>Raised by Reset so that other stand-ins clear their static state.</summary>
        public static event Action Resetting;

        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested;

        /// <summary>Clears the scene, the clock and the prefs, as a new start of the game would.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear(); assets.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); nextFrame.Clear();
            Time.time = 0; Time.deltaTime = 0; fixedTimeLeft = 0; frame = 0; QuitRequested = false;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            AudioListener.pause = false; AudioListener.volume = 1;
            if (Resetting != null) Resetting();
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (Action action in nextFrame.ToList()) { nextFrame.Remove(action); action(); }
            List<MonoBehaviour> running = Running().ToList();
            foreach (MonoBehaviour s in running)
                if (IsRunning(s) && !s.started) { s.started = true; Send(s, "Start", null); }
            for (fixedTimeLeft += dt; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime)
                foreach (MonoBehaviour s in running) if (IsRunning(s)) Send(s, "FixedUpdate", null);
            foreach (MonoBehaviour s in running) if (IsRunning(s)) Send(s, "Update", null);
            foreach (Invoke i in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                if (!invokes.Contains(i) || !i.owner) continue;
                i.due += i.rate;
                Send(i.owner, i.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!(c.waiting is WaitForEndOfFrame) && c.Ready()) Resume(c);
            foreach (Coroutine c in coroutines.ToList())
                if (c.waiting is WaitForEndOfFrame) Resume(c);
            keyDown = KeyCode.None;
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        /// <summary>Lets seconds of game time pass in frames of a thirtieth of a second.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 30); i > 0 && !QuitRequested; i--) Step(1f / 30f);
        }

        /// <summary>Presses a key (the device's back key is Escape) for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            keyDown = key;
            Step(1f / 30f);
        }

        /// <summary>The host's pause and resume of the application.</summary>
        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour s in Running().ToList()) Send(s, "OnApplicationPause", pause);
        }

        /// <summary>Active, not scaled to nothing, and no disabled widget on the way up.</summary>
        public static bool IsVisible(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parentValue)
                if (t.localScale.x == 0 || t.localScale.y == 0) return false;
            return !go.components.OfType<UIWidget>().Any(w => !w.enabled);
        }

        /// <summary>All objects of the scene, depth first.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().Where(r => r.transform.parentValue == null).SelectMany(Tree);
        }

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return AllObjects().Where(g => g.wasActive).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => s.enabled);
        }

        private static bool IsRunning(MonoBehaviour s) { return s.enabled && !s.destroyed && s.gameObject.wasActive; }

        /// <summary>Sends Awake, OnEnable and OnDisable where activeInHierarchy changed.</summary>
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            if (active != go.wasActive)
            {
                go.wasActive = active;
                foreach (Component c in go.components.ToList())
                {
                    if (active) Enable(c);
                    else
                    {
                        var s = c as MonoBehaviour;
                        if (s == null) continue;
                        coroutines.RemoveAll(r => r.owner == s);
                        if (s.enabled) Send(s, "OnDisable", null);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Enable(Component c)
        {
            var s = c as MonoBehaviour;
            if (s == null || !s.gameObject.wasActive) return;
            if (!s.awoken) { s.awoken = true; Send(s, "Awake", null); }
            if (s.enabled && s.gameObject.wasActive) Send(s, "OnEnable", null);
        }

        /// <summary>Calls the script's method of that name, public or not, with the argument if it takes one.</summary>
        internal static void Send(MonoBehaviour target, string name, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[key] = found = list.ToArray();
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault();
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // A script's exception leaves Step, Press or Run here and ends the rest of that
                // frame. Unity instead logs an exception thrown in a script's message and goes on
                // with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) { coroutines.Remove(c); }

        private static void Resume(Coroutine c)
        {
            if (!coroutines.Contains(c)) return;
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.waiting = c.routine.Current;
            c.frame = frame;
            var wait = c.waiting as WaitForSeconds;
            if (wait != null) c.until = Time.time + wait.seconds;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invoke { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        /// <summary>What a device SDK finishes later, such as a video played to its end.</summary>
        internal static void AtNextFrame(Action action) { nextFrame.Add(action); }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            var component = obj as Component;
            // Neither branch sends OnDestroy to the scripts it destroys. Unity sends OnDestroy to
            // each destroyed script that has been awoken.
            if (go != null)
            {
                go.SetActive(false);
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                roots.Remove(go);
                foreach (GameObject g in Tree(go).ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    invokes.RemoveAll(i => i.owner && i.owner.gameObject == g);
                }
            }
            else if (component != null)
            {
                var s = component as MonoBehaviour;
                if (s != null && s.enabled && s.gameObject.wasActive) Send(s, "OnDisable", null);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting;
        internal int frame;
        internal float until;

        internal bool Ready()
        {
            if (frame >= Engine.frame) return false;
            if (waiting is WaitForSeconds) return Time.time + 1e-4f >= until;
            var www = waiting as WWW;
            if (www != null) return www.isDone;
            // A yielded Coroutine, like null or any other object, resumes on the next frame here.
            // Unity holds the caller until the yielded coroutine has finished.
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
