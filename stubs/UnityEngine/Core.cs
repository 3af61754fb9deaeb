/*
 * A plain stand-in for Unity's engine and player (no Unity runs here): objects, components, their
 * messages (Awake, OnEnable, Start, Update, OnTriggerEnter), coroutines, invokes, scenes and the
 * frame loop that the host steps through EngineHost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static void DestroyImmediate(Object o) => EngineHost.Destroy(o);

        public static void DontDestroyOnLoad(Object o) => EngineHost.Keep(o is Component c ? c.gameObject : (GameObject)o);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => EngineHost.Clone(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return EngineHost.Clone(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, kept;
        private bool active = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            // Any GameObject created before the first scene load is an asset here: it is left out
            // of the scene's object list and its behaviours are never woken. In Unity, a new
            // GameObject always joins the active scene.
            asset = !EngineHost.sceneLoaded;
            if (!asset)
            {
                EngineHost.objects.Add(this);
            }
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach((T)Activator.CreateInstance(typeof(T), true));
            if ((component.GetType().Namespace == "UnityEngine.UI" || component is Canvas) && !(transform is RectTransform))
            {
                // UI components live on a RectTransform, as in Unity
                RectTransform rect = new RectTransform();
                rect.CopyFrom(transform);
                components[0] = rect;
                rect.gameObject = this;
                transform = rect;
            }
            if (activeInHierarchy)
            {
                EngineHost.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Deactivating an object sends no OnDisable message here, unlike Unity.
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
            else if (wasActive && !value)
            {
                // deactivating a GameObject stops the coroutines of everything under it and brings its body to rest
                EngineHost.coroutines.ForEach(c => c.done |= !c.owner.gameObject.activeInHierarchy);
                components.OfType<Rigidbody>().ToList().ForEach(body => body.velocity = Vector3.zero);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;

        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(coroutine);
            EngineHost.Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => EngineHost.coroutines.ForEach(c => c.done |= c.routine == routine);

        public void StopAllCoroutines() => EngineHost.coroutines.ForEach(c => c.done |= c.owner == this);

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, EngineHost.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        internal Coroutine() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 forward => rotation * Vector3.forward;

        internal void CopyFrom(Transform other)
        {
            position = other.position;
            rotation = other.rotation;
            localScale = other.localScale;
        }

        /// <summary>
        /// worldPositionStays is ignored, and Transform keeps only a world position, rotation and
        /// scale. Moving or rotating a parent therefore does not move its children here, unlike
        /// Unity.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal void SetParentRaw(Transform newParent, List<Transform> newChildren)
        {
            parent = newParent;
            children = newChildren;
        }

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = Vector2.one, offsetMin, offsetMax, sizeDelta;
        public Vector3 anchoredPosition3D;
    }

    /// <summary>
    /// The host's side of the player: registers scene builders, steps frames, feeds input.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool sceneLoaded, building;
        internal static string pendingScene;
        internal static double time, unscaledTime;
        private static int frame;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool quitRequested { get; internal set; }

        public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Clears every object, scene and setting, as a new start of the player does.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            sceneLoaded = quitRequested = false;
            pendingScene = null;
            time = unscaledTime = 0;
            Time.timeScale = 1f;
            PlayerPrefs.Reload();
            Physics.overlaps.Clear();
            SceneManager.Clear();
        }

        public static void Click(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.mouseButtonDown = true;
        }

        public static void HoldKey(KeyCode key) => Input.heldKey = key;

        /// <summary>Runs one frame that lasts the given unscaled time.</summary>
        public static void Step(float unscaledDeltaTime)
        {
            frame++;
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
            Time.unscaledDeltaTime = unscaledDeltaTime;
            Time.deltaTime = unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += unscaledDeltaTime;

            foreach (Behaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.started && behaviour.awoken && Live(behaviour))
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                    {
                        ((MonoBehaviour)behaviour).StartCoroutine(routine);
                    }
                }
            }
            Physics.Step();
            foreach (Behaviour behaviour in LiveBehaviours())
            {
                if (behaviour.started && Live(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                coroutine.done |= !Live(coroutine.owner);
                if (!coroutine.done && coroutine.frame != frame && Ready(coroutine))
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var invoke in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed)
                {
                    Send(invoke.owner, invoke.method);
                }
            }
            Input.mouseButtonDown = false;
            Input.heldKey = KeyCode.None;
        }

        private static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            sceneLoaded = true;
            objects.Where(go => !go.kept).ToList().ForEach(Destroy);
            int firstNew = objects.Count;
            building = true;
            try
            {
                // An unregistered scene name throws KeyNotFoundException out of Step. Unity logs
                // an error instead.
                scenes[sceneName]();
            }
            finally
            {
                building = false;
            }
            // all objects are built first, then woken in creation order
            foreach (GameObject go in objects.Skip(firstNew).ToList())
            {
                foreach (Component component in go.components.ToList())
                {
                    if (component is Behaviour behaviour && !behaviour.awoken && !go.destroyed && go.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
            SceneManager.RaiseSceneLoaded(new Scene { name = sceneName });
        }

        private static bool Live(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static List<Behaviour> LiveBehaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Behaviour>().Where(Live).ToList();
        }

        internal static void Wake(Component component)
        {
            // While a scene builder runs, Awake and OnEnable are held back until the whole builder
            // has finished. In Unity, AddComponent on an active object runs Awake at once.
            if (!(component is Behaviour behaviour) || building || component.gameObject.asset)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (Live(behaviour))
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToList())
            {
                Wake(component);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Calls a message by name, public or private, on the component's class or a base class.
        /// An exception is logged as an error and the frame goes on, as in Unity.
        /// </summary>
        internal static object Send(Component component, string message, params object[] args)
        {
            if (!messages.TryGetValue((component.GetType(), message), out MethodInfo method))
            {
                for (Type type = component.GetType(); method == null && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(component.GetType(), message)] = method;
            }
            try
            {
                return method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void Advance(Coroutine coroutine)
        {
            coroutine.frame = frame;
            bool running;
            try
            {
                running = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                running = false;
            }
            if (!running)
            {
                coroutine.done = true;
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            if (coroutine.wait is WaitForSeconds scaled)
            {
                coroutine.until = time + scaled.seconds;
            }
            else if (coroutine.wait is WaitForSecondsRealtime realtime)
            {
                coroutine.until = unscaledTime + realtime.seconds;
            }
        }

        private static bool Ready(Coroutine coroutine)
        {
            switch (coroutine.wait)
            {
                case WaitForSeconds _:
                    return time >= coroutine.until - 1e-6;
                case WaitForSecondsRealtime _:
                    return unscaledTime >= coroutine.until - 1e-6;
                case Coroutine inner:
                    return inner.done;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Destruction here is immediate and sends no OnDisable or OnDestroy message. Unity's
        /// DestroyImmediate sends both.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.children.ToList().ForEach(child => Destroy(child.gameObject));
                go.transform.parent?.children.Remove(go.transform);
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
            else if (o is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            o.destroyed = true;
        }

        internal static void Keep(GameObject go)
        {
            go.kept = true;
            go.transform.children.ForEach(child => Keep(child.gameObject));
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, copies, source.name + "(Clone)");
            // references inside the copied hierarchy point to the copies
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            if (copy.activeInHierarchy && !building)
            {
                Activate(copy);
            }
            return (T)copies[original];
        }

        private static GameObject CopyObject(GameObject source, Dictionary<Object, Object> copies, string copyName)
        {
            GameObject copy = new GameObject(copyName) { tag = source.tag, layer = source.layer };
            copy.components.Clear();
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                // Components are copied with MemberwiseClone, so private and non-serialized fields
                // keep their values, and lists or arrays are shared with the original. Unity's
                // Instantiate copies only serialized fields and gives the copy its own lists.
                Component componentCopy = copy.Attach((Component)component.Copy());
                if (componentCopy is Behaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copies[component] = componentCopy;
            }
            copy.transform = (Transform)copies[source.transform];
            copy.transform.SetParentRaw(null, new List<Transform>());
            foreach (Transform child in source.transform.children)
            {
                CopyObject(child.gameObject, copies, child.name).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the start of the next frame, with the builder the host registered.</summary>
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;

        internal static void RaiseSceneLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

        internal static void Clear() => sceneLoaded = null;
    }
}
