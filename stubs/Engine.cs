// Stand-in for the Unity engine's player loop: the scene's objects, the frame (Awake, Start,
// FixedUpdate, physics, Update, coroutines, OnGUI, end-of-frame destroys), Instantiate, scene
// loading and UI clicks. Plain and deterministic; the host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<Component> toAwake = new List<Component>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;

        /// <summary>Builds a named scene's objects, as the scene file would hold them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string ActiveScene = "";
        /// <summary>How many exceptions the scripts' messages have thrown.</summary>
        public static int Exceptions;

        /// <summary>Empties the scene and the engine's state, as a new start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); kept.Clear(); toAwake.Clear(); awoken.Clear(); started.Clear();
            coroutines.Clear(); toDestroy.Clear(); Resources.assets.Clear(); Physics.Reset(); Input.Reset();
            sceneToLoad = null; ActiveScene = ""; Exceptions = 0; Application.quitRequested = false;
            Time.time = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; Time.timeScale = 1f;
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Added(Component c) { toAwake.Add(c); }
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy); }
        internal static IEnumerable<T> All<T>() { return Live().SelectMany(g => g.components.OfType<T>()).ToList(); }

        /// <summary>Keeps a GameObject out of the scene as a prefab, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.prefab = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        internal static void Keep(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) kept.Add(go.transform.root.gameObject);
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList())
                if (!kept.Contains(go.transform.root.gameObject)) DestroyNow(go);
            ActiveScene = name;
            Scenes[name]();
        }

        internal static void RequestScene(string name) { sceneToLoad = name; }

        /// <summary>Clicks the active, enabled button of that name under enabled canvases.</summary>
        public static bool Click(string buttonName)
        {
            GameObject go = GameObject.Find(buttonName);
            Button button = go ? go.GetComponent<Button>() : null;
            if (!button || !button.enabled) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas && !canvas.enabled) return false;
            }
            Guard(button.onClick.Invoke, buttonName + ".onClick");
            Input.Release();
            return true;
        }

        public static void Frame()
        {
            Input.BeginFrame();
            bool woke = true;
            while (woke)
            {
                woke = false;
                foreach (Component c in toAwake.ToList())
                {
                    if (c.destroyed || c.gameObject.prefab) { toAwake.Remove(c); continue; }
                    if (!c.gameObject.activeInHierarchy) continue;
                    toAwake.Remove(c); awoken.Add(c); woke = true;
                    Send(c, "Awake");
                }
            }
            foreach (Behaviour b in All<Behaviour>())
                if (b.enabled && awoken.Contains(b) && started.Add(b)) Send(b, "Start");

            // FixedUpdate and Physics.Step run exactly once per frame here, whereas Unity runs
            // them on a fixed timestep, which can be zero or several times in one frame.
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.startedFrame != Time.frameCount) Guard(co.Step, co.owner.GetType().Name + " coroutine");
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Event e in Input.FrameEvents())
            {
                Event.current = e;
                Broadcast("OnGUI");
            }

            Time.time += Time.deltaTime;
            // realtimeSinceStartup always advances by a fixed 1/60 per frame, whereas in Unity it
            // measures real elapsed time.
            Time.realtimeSinceStartup += 1f / 60f;
            Time.frameCount++;
            foreach (var pair in toDestroy.ToList())
            {
                if (pair.Value > Time.time) continue;
                toDestroy.Remove(pair);
                DestroyNow(pair.Key);
            }
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in All<Behaviour>())
                if (b.enabled && started.Contains(b) && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
        }

        /// <summary>Calls a message method found by name, as the engine does; an exception is reported and the frame goes on.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message + args.Length);
            MethodInfo m;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            if (m != null) Guard(() => m.Invoke(c, args), c.GetType().Name + "." + message);
        }

        static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Exceptions++;
                Console.Error.WriteLine(where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        /// <summary>Sends a message to every awoken component of the object, enabled or not, as collisions and triggers are.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && awoken.Contains(c)) Send(c, message, arg);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine, startedFrame = Time.frameCount };
            coroutines.Add(co);
            Guard(co.Step, owner.GetType().Name + " coroutine");
            return co;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                Finish(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToList()) Finish(c);
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
            kept.Remove(go);
        }

        static void Finish(Component c)
        {
            if (awoken.Contains(c) && c is MonoBehaviour) Send(c, "OnDestroy");
            c.destroyed = true;
            awoken.Remove(c); started.Remove(c);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneObject(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                CloneObject(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // This copies every instance field not marked readonly or NonSerialized,
                    // private ones included, whereas Unity's Instantiate copies only serialized
                    // fields: public ones or those marked SerializeField.
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    object value = CopyValue(f.GetValue(from), map);
                    if (value != Skip) f.SetValue(to, value);
                }
        }

        /// <summary>Copies what a scene file would serialize; references into the copied hierarchy point at the copy.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return Skip;
        }
    }
}
