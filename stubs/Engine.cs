// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), not Unity itself:
// objects, components and the hierarchy, messages sent by reflection, timers, scene loading and
// a frame loop at a fixed 1/60 s, run by a host program through Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned here; Unity's Instantiate also accepts a component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Host.Clone((GameObject)(Object)original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            Host.Wake(clone);
            return (T)(Object)clone;
        }

        /// <summary>
        /// Only a GameObject is handled when the timer fires; Unity can also destroy a single
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.Schedule(obj, null, t, 0);
    }

    public sealed class GameObject : Object
    {
        public List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal bool asset;

        // A RectTransform among the types takes the place of the Transform, as for UI objects.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            asset = Host.makingAssets;
            if (!asset) Host.objects.Add(this);
            components.Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            components[0].gameObject = this;
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches whole names only; Unity's GameObject.Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A method that no script has is skipped in silence; Unity logs an error when a message
        /// has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                Host.Send(m, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Console.Error.WriteLine(message);
        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, where both change the world
            // position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public Transform GetChild(int index) => children[index];
        public int GetChildCount() => children.Count;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s; in Unity it varies with each frame's real duration.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    /// <summary>What the engine does for the host program: scenes, assets and frames.</summary>
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName = "";
        internal static bool makingAssets;
        internal static double now;
        static bool loading;
        static List<(Object target, string method, double due, float repeat)> timers = new List<(Object, string, double, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Objects made inside are prefabs: in no scene, they get no messages and outlast loads.</summary>
        public static void MakeAssets(Action make)
        {
            makingAssets = true;
            make();
            makingAssets = false;
        }

        /// <summary>
        /// Loads at once, destroying the current roots mid-call; Unity's LoadScene finishes on the
        /// next frame.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            sceneName = name;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject g in objects.ToList()) Wake(g);
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live.Where(m => m && m.awoken && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (MonoBehaviour m in live.Where(m => m && m.started && m.gameObject.activeInHierarchy))
                Send(m, "Update");
            while (timers.Count > 0)
            {
                var due = timers.Where(t => t.due <= now + 1e-6).OrderBy(t => t.due).FirstOrDefault();
                if (due.target is null) break;
                timers.Remove(due);
                if (!due.target) continue;
                if (due.method == null) DestroyNow((GameObject)due.target);
                else
                {
                    if (due.repeat > 0) timers.Add((due.target, due.method, due.due + due.repeat, due.repeat));
                    Send((MonoBehaviour)due.target, due.method);
                }
            }
            Input.touches = new Touch[0];
            Input.mouseDown = false;
        }

        internal static void Schedule(Object target, string method, float delay, float repeat) =>
            timers.Add((target, method, now + delay, repeat));

        internal static void Wake(GameObject g)
        {
            if (loading || g.asset || g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Send(MonoBehaviour m, string methodName, object value = null)
        {
            var key = (m.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || m.destroyed) return;
            try
            {
                method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            clone.components.Clear();
            foreach (Component c in original.components)
            {
                // A shallow copy, so fields pointing at objects in the original hierarchy still
                // point there; Unity's Instantiate remaps them to the clone.
                Component copy = c.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                clone.components.Add(copy);
            }
            clone.transform.children = new List<Transform>();
            clone.transform.parent = parent;
            foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }

        static void DestroyNow(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Send(m, "OnDestroy");
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }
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
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
