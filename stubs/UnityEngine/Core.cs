// Stand-in for the Unity engine (not Unity): objects, components, the frame loop, coroutines and
// scene loading, as plain as the scripts in src/ need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class TextAreaAttribute : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, true, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            foreach (FieldInfo f in Engine.Fields(typeof(T)))
                if (f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// Unity's SendMessage by default logs an error when no component has the method; here such
        /// components are skipped silently.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }

        /// <summary>Host: turns this object and its children into an asset (a prefab), out of the scene.</summary>
        public GameObject MakePrefab()
        {
            asset = true;
            Engine.scene.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MakePrefab();
            return this;
        }

        /// <summary>
        /// Unity's GameObject.Find also accepts a slash path through the hierarchy. This one
        /// compares whole names only and gives the first active match in scene-list order.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, it = routine };
            if (Engine.Step(r)) Engine.routines.Add(r);
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            // World position is the parent's world position plus the local one. Parent rotation
            // and scale are ignored here, where Unity applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Unlike Unity, which also takes a slash path, this looks only at direct children by name.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        /// <summary>
        /// Moves along world axes. Unity's Translate defaults to the object's own axes, so the two
        /// differ once the object is rotated.
        /// </summary>
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static ResourceRequest LoadAsync<T>(string path) where T : Object =>
            new ResourceRequest { asset = assets.TryGetValue(path, out Object o) ? o as T : null, isDone = true };
        /// <summary>Host: puts an asset under Resources at a path.</summary>
        public static void Add(string path, Object asset) => assets[path] = asset;
    }

    /// <summary>Host side of the stand-in: the scene list, the frame loop, coroutines and loads.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame; }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static bool loading, inFixedUpdate;
        static float fixedTime, realTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<FieldInfo> Fields(Type t) =>
            t == typeof(object) ? Enumerable.Empty<FieldInfo>() :
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Concat(Fields(t.BaseType));

        internal static MethodInfo Method(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out MethodInfo m))
                methods[(t, name)] = m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            return m;
        }

        internal static void Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator it && b is MonoBehaviour mb) mb.StartCoroutine(it);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position = default, Quaternion rotation = default) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = CloneTree(source, parent);
            copy.name = source.name + "(Clone)";
            if (placed) { copy.transform.position = position; copy.transform.rotation = rotation; }
            Wake(copy);
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            bool wasLoading = loading;
            loading = true;
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            go.transform.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                var cc = (Component)c.Copy();
                cc.gameObject = go;
                if (cc is Behaviour b) b.awoken = b.started = false;
                cc.Cloned();
                go.components.Add(cc);
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform);
            loading = wasLoading;
            return go;
        }

        internal static bool Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            r.wait = r.it.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            if (r.wait is WaitForSecondsRealtime rt) r.until = realTime + rt.seconds;
            return true;
        }

        static void ForEachBehaviour(string message, Func<Behaviour, bool> when)
        {
            foreach (GameObject go in scene.ToArray())
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                    if (!b.destroyed && b.isActiveAndEnabled && when(b)) Call(b, message);
        }

        internal static void RunStarts() => ForEachBehaviour("Start", b => b.awoken && !b.started && (b.started = true));

        /// <summary>Host: runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            realTime += Time.unscaledDeltaTime;
            RunStarts();
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                inFixedUpdate = true;
                ForEachBehaviour("FixedUpdate", b => b.started);
                Physics2D.Step(Time.fixedDeltaTime);
                inFixedUpdate = false;
            }
            ForEachBehaviour("Update", b => b.started);
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // Any other yield, including null or a yielded IEnumerator, resumes on the next
                // frame. Unity would instead run a yielded IEnumerator as a nested coroutine and
                // wait for it to finish.
                if (r.frame == Time.frameCount || r.wait is WaitForSeconds && Time.time < r.until || r.wait is WaitForSecondsRealtime && realTime < r.until || r.wait is AsyncOperation a && !a.isDone) continue;
                if (!Step(r)) routines.Remove(r);
            }
            ForEachBehaviour("LateUpdate", b => b.started);
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            Input.EndFrame();
            if (pendingScene != null) Load();
        }

        /// <summary>Host: runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.unscaledDeltaTime); i++) Frame();
        }

        /// <summary>Host: a finger moves from one point to another over two frames.</summary>
        public static void Swipe(Vector2 from, Vector2 to)
        {
            Input.SetTouch(TouchPhase.Began, from);
            Frame();
            Input.SetTouch(TouchPhase.Ended, to);
            Frame();
        }

        static void Kill(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go.transform.destroyed = true;
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                foreach (Component c in go.components.ToArray()) Kill(c);
                go.transform.parent?.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            // Every root object is destroyed on load, where Unity would keep objects marked
            // DontDestroyOnLoad.
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToArray()) Kill(go);
            routines.Clear();
            destroys.Clear();
            loading = true;
            Type.GetType(name + ", Assembly-CSharp").GetMethod("Build").Invoke(null, null);
            loading = false;
            foreach (GameObject go in scene.ToArray()) Wake(go);
            if (pendingLoad != null) pendingLoad.isDone = true;
            pendingLoad = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
