// Stand-in for the Unity engine's player loop: the scenes by build index, the frame (Update, Invoke,
// coroutines, delayed Destroy), the script messages (Awake, OnEnable, Start, OnDisable) and the input
// of one frame. The start fills Scenes, loads scene 0 and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public float wake; public int frame; }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The scene builders in build order.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<string, int> Prefs = new Dictionary<string, int>();
        public static readonly List<KeyCode> Keys = new List<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static int Scene;
        public static bool Quit;
        internal static bool building;
        static int? pending;
        static int frame;
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();

        /// <summary>
        /// As Unity's domain reload on entering play mode: every static field of the engine and of the
        /// scripts goes back to its initial value (the scripts' are all default ones).
        /// </summary>
        public static void Reload(Assembly scripts)
        {
            // Unlike Unity's reload, which reruns static initializers, this sets each non-readonly
            // static field to its type's default and skips initializers; readonly and const fields
            // keep their values.
            foreach (var type in typeof(Engine).Assembly.GetTypes().Concat(scripts.GetTypes()))
            {
                if (type.Name.StartsWith("<") || type.IsGenericTypeDefinition) continue;
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            foreach (var list in new IList[] { Scenes, Objects, Keys, Touches, invokes, routines, destroys }) list.Clear();
            Prefs.Clear();
            Time.timeScale = AudioListener.volume = 1f;
        }

        internal static void LoadScene(int index) => pending = index;

        /// <summary>Closes the open scene, builds scene index, wakes it and starts it.</summary>
        public static void Load(int index)
        {
            foreach (var obj in Objects.Where(o => o.transform.parent == null).ToList()) Kill(obj);
            Scene = index;
            building = true;
            Scenes[index]();
            building = false;
            foreach (var obj in Objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) Enable(obj);
            StartAll();
        }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            StartAll();
            foreach (var b in Live<Behaviour>())
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var i in invokes.ToList())
            {
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
                Call(i.owner, i.method);
            }
            foreach (var r in routines.ToList())
                if (r.owner && routines.Contains(r) && r.frame < frame && r.wake <= Time.time) Advance(r);
            foreach (var d in destroys.ToList())
                if (d.due <= Time.time) { destroys.Remove(d); Kill(d.obj); }
            Keys.Clear();
            Touches.Clear();
            if (pending is int next)
            {
                pending = null;
                Load(next);
            }
        }

        internal static IEnumerable<T> Live<T>() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void StartAll()
        {
            foreach (var b in Live<Behaviour>())
                if (b && b.awake && !b.started && b.enabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        internal static void Wake(Component c)
        {
            if (c is not Behaviour b) return;
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Enable(GameObject obj)
        {
            foreach (var c in obj.components.ToList()) Wake(c);
            foreach (var child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Disable(GameObject obj)
        {
            foreach (var c in obj.components.ToList())
                if (c is Behaviour b && b.awake && b.enabled) Call(b, "OnDisable");
            foreach (var child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Disable(child.gameObject);
        }

        /// <summary>
        /// Sends OnDisable to active objects but never OnDestroy, which Unity sends to each
        /// destroyed script that was awake.
        /// </summary>
        static void Kill(GameObject obj)
        {
            if (obj == null || obj.destroyed) return;
            if (obj.activeInHierarchy) Disable(obj);
            foreach (var child in obj.transform.children.ToList()) Kill(child.gameObject);
            obj.destroyed = true;
            obj.transform.parent = null;
            Objects.Remove(obj);
        }

        internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, Time.time + t));

        /// <summary>
        /// Runs the method of that name, private ones too, that takes no parameter, or the one
        /// that takes value when one is given; an IEnumerator result runs as a coroutine.
        /// </summary>
        internal static void Call(Component c, string name, object value = null)
        {
            var method = c.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1));
            if (method == null) return;
            var result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
            if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && i.method == method);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it) =>
            Advance(new Routine { owner = owner, it = it });

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Advance(Routine r)
        {
            r.frame = frame;
            if (!r.it.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            // Only WaitForSeconds delays by time; any other yielded value, such as a WaitUntil or
            // a nested IEnumerator, resumes on the next frame, whereas Unity waits on them.
            r.wake = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            if (!routines.Contains(r)) routines.Add(r);
        }
    }
}
