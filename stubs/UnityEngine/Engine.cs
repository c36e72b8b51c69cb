// Stand-in for the Unity player itself, which is not a script API: the scene table and scene
// loading, the frame loop (Start, OnMouseDown, FixedUpdate, physics, Update, coroutines,
// LateUpdate, OnBecameInvisible, destroys, scene load), the clone behind Instantiate, and the
// pointer, keys, screen and layers that the host (example/) hands in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static Scene activeScene;
        internal static int requestedScene = -1;
        internal static int frame;
        internal static float deltaTime, time, timeScale = 1;
        static bool loading;

        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool quitRequested;

        /// <summary>Empties the scene, the scene table, the prefs, the services and the clock.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            asyncLoads.Clear();
            layers.Clear();
            scenes.Clear();
            Physics2D.touching.Clear();
            PlayerPrefs.values.Clear();
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.instance = null;
            // The generator is seeded with 1, so every run draws the same numbers, whereas in
            // Unity the seed differs from run to run.
            Random.generator = new System.Random(1);
            activeScene = new Scene();
            requestedScene = -1;
            frame = 0;
            deltaTime = time = 0;
            timeScale = 1;
            quitRequested = false;
            Screen.width = 1080;
            Screen.height = 1920;
        }

        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        public static void AddLayer(int index, string name)
        {
            layers[name] = index;
        }

        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
            {
                if (s.Value.Key == name)
                {
                    return s.Key;
                }
            }
            return -1;
        }

        /// <summary>A GameObject kept out of the scene: not found, not updated, only cloned.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            MakePrefab(go);
            return go;
        }

        /// <summary>A scene object by name, hidden ones too.</summary>
        public static GameObject Find(string name)
        {
            return objects.Find(go => go.name == name);
        }

        internal static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        /// <summary>Destroys the scene (but what is kept on load) and builds the scene at buildIndex.</summary>
        public static void LoadScene(int buildIndex)
        {
            KeyValuePair<string, Action> scene;
            if (!scenes.TryGetValue(buildIndex, out scene))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: it is not in the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
            asyncLoads.Clear();
            activeScene = new Scene(scene.Key, buildIndex);
            loading = true;
            try
            {
                scene.Value();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                AwakeOwn(go);
            }
        }

        public static void Tap(float x, float y)
        {
            Input.position = new Vector3(x, y, 0);
            Input.held = Input.down = true;
            RunFrame();
            Input.held = Input.down = false;
        }

        public static void Press(KeyCode key)
        {
            Input.keys.Add(key);
            RunFrame();
            Input.keys.Clear();
        }

        public static void RunFrame()
        {
            frame++;
            // The frame rate is fixed at 60 frames a second, with FixedUpdate once per frame,
            // whereas Unity runs FixedUpdate on its own timestep, zero or more times a frame.
            deltaTime = timeScale / 60f;
            time += deltaTime;
            foreach (MonoBehaviour mb in Behaviours(false))
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            if (Input.down)
            {
                MouseDown();
            }
            Message("FixedUpdate");
            Physics2D.Step();
            Message("Update");
            foreach (MonoBehaviour mb in Behaviours(false))
            {
                foreach (Coroutine c in mb.coroutines.ToArray())
                {
                    if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                    {
                        mb.coroutines.Clear();
                    }
                    else if (!c.done && frame > c.yieldFrame && time >= c.resumeAt)
                    {
                        Step(mb, c);
                    }
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            Message("LateUpdate");
            Visibility();
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (time >= d.Value)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // An async load reaches 0.9 after one frame and, once activation is allowed, loads
                // on the next, whereas in Unity the time depends on the scene.
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    op.progress = 1f;
                    op.isDone = true;
                    requestedScene = op.buildIndex;
                }
                else
                {
                    op.progress = 0.9f;
                }
            }
            if (requestedScene >= 0)
            {
                int index = requestedScene;
                requestedScene = -1;
                LoadScene(index);
            }
        }

        static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && (mb.started || !startedOnly))
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour mb in Behaviours(true))
            {
                if (Live(mb))
                {
                    Call(mb, name);
                }
            }
        }

        /// <summary>Sends a message to the live scripts of an object, as the engine's callbacks do.</summary>
        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Live(mb))
                {
                    Call(mb, name, arg);
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a script's method if it has one; what it throws is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Step(MonoBehaviour mb, Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e);
                return;
            }
            c.yieldFrame = frame;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                AwakeOwn(go);
                foreach (Transform child in go.transform.children.ToArray())
                {
                    AwakeTree(child.gameObject);
                }
            }
        }

        static void AwakeOwn(GameObject go)
        {
            if (loading || go.isPrefab || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            objects.Remove(go);
        }

        /// <summary>Instantiate: new components (their initialisers run), serialized fields copied,
        /// references into the hierarchy pointed at the clone, then Awake.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            AwakeTree(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parent = parent;
                go.transform.localPosition = source.transform.localPosition;
                go.transform.rotation = parent.rotation * (Quaternion.Inverse(source.transform.parent.rotation) * source.transform.rotation);
            }
            go.SetActiveQuietly(source.activeSelf);
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                c.gameObject = go;
                go.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked NonSerialized is copied here too, whereas Unity's
                    // Instantiate leaves it at the clone's own initial value.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        static void MouseDown()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
            List<Collider2D> colliders = Physics2D.Colliders();
            for (int i = colliders.Count - 1; i >= 0; i--)
            {
                if (colliders[i].Contains(point))
                {
                    Send(colliders[i].gameObject, "OnMouseDown", null);
                    return;
                }
            }
        }

        static void Visibility()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector3 low = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            Vector3 high = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            foreach (GameObject go in objects.ToArray())
            {
                Renderer r = go.GetComponent<Renderer>();
                if (r == null || !go.activeInHierarchy)
                {
                    continue;
                }
                Bounds b = r.bounds;
                // Only OnBecameInvisible is sent, tested against Camera.main's view, whereas Unity
                // also sends OnBecameVisible and takes every camera into account.
                bool visible = b.max.x >= low.x && b.min.x <= high.x && b.max.y >= low.y && b.min.y <= high.y;
                if (r.visible && !visible)
                {
                    Send(go, "OnBecameInvisible", null);
                }
                r.visible = visible;
            }
        }

        /// <summary>PlayerPrefs as "key = value" lines, in key order.</summary>
        public static List<string> Prefs()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in PlayerPrefs.values)
            {
                lines.Add(p.Key + " = " + p.Value);
            }
            lines.Sort(StringComparer.Ordinal);
            return lines;
        }
    }
}
