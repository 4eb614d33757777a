// Stand-in for the Unity engine: the player loop, scene loading, messages and cloning that the
// engine does for the game's scripts. The host and the tests drive it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject, behaviour, timer, coroutine and pending load in static lists that
    /// Frame walks in a fixed order: queued scene loads, Start, Update, the tween hook, due
    /// Invokes, coroutines, Animators, LateUpdate, end-of-frame coroutines, then deferred
    /// destruction. Scene builders and clones run with waking suspended, so Awake and OnEnable come
    /// only after the whole tree exists. Clone copies fields through a map from originals to
    /// copies, so references inside the cloned tree point at the new objects.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int suspendWake;

        /// <summary>Seconds one frame lasts, unscaled.</summary>
        public static float frameTime = 1f / 60f;
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        /// <summary>Every line Debug wrote, and the errors and exceptions among them.</summary>
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> errors = new List<string>();
        /// <summary>Whether Debug output also goes to standard output.</summary>
        public static bool echo = true;
        /// <summary>Called once a frame after Update, as a behaviour of its own would be; the tween library hooks in here.</summary>
        public static Action tweenTick;

        internal class Invocation { public MonoBehaviour target; public string method; public float due; }
        class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

        /// <summary>Drops every object, scene, timer and input, as at a fresh start of the player.</summary>
        public static void Reset()
        {
            gameObjects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
            scenes.Clear(); sceneOrder.Clear(); pendingLoads.Clear();
            log.Clear(); errors.Clear();
            quitRequested = false; tweenTick = null; suspendWake = 0;
            Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); Random.Reset(); Resources.Reset();
            QualitySettings.SetQualityLevel(0, false);
            EventSystems.EventSystem.current = null; Advertisements.Advertisement.Reset();
        }

        public static void RegisterScene(string name, Action builder)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = builder;
        }

        internal static AsyncOperation RequestLoad(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            pendingLoads.Add(new PendingLoad { name = name, additive = additive, op = op });
            return op;
        }

        /// <summary>Loads a scene at once; the host's first load.</summary>
        public static void LoadScene(string name) { Load(name, false, null); }

        static void Load(string name, bool additive, AsyncOperation op)
        {
            Action builder;
            if (!scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in gameObjects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.isAsset && !go.dontDestroyOnLoad) DestroyNow(go);
                Application.loadedLevelName = name;
            }
            int first = gameObjects.Count;
            suspendWake++;
            try { builder(); }
            finally { suspendWake--; }
            foreach (GameObject go in gameObjects.Skip(first).ToArray())
                if (go.transform.parent == null) WakeTree(go);
            if (!additive)
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnLevelWasLoaded", sceneOrder.IndexOf(name), true);
            if (op != null) op.isDone = true;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.Advance(frameTime);
            foreach (PendingLoad load in pendingLoads.ToArray())
            {
                pendingLoads.Remove(load);
                Load(load.name, load.additive, load.op);
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.awoken && b.enableCalled && b.awakeFrame < Time.frameCount && Live(b))
                {
                    b.started = true;
                    Message(b, "Start");
                }
            ForEachRunning("Update");
            tweenTick?.Invoke();
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Message(i.target, i.method);
            }
            RunCoroutines(false);
            foreach (Animator a in FindObjects(typeof(Animator)).Cast<Animator>().ToArray()) if (a.enabled) a.Tick();
            ForEachRunning("LateUpdate");
            RunCoroutines(true);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4));
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy; }

        static void ForEachRunning(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) Message(b, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return gameObjects.Where(g => !g.destroyed); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message method by name if the behaviour has one; errors are logged, as the engine does.</summary>
        internal static bool Message(MonoBehaviour target, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg != null && !pt.IsInstanceOfType(arg)) return false;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) any |= Message(mb, name, value, value != null);
            return any;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (suspendWake == 0 && c.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.awakeFrame = Time.frameCount;
                Message(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.CallEnable();
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (ParticleSystem ps in go.components.OfType<ParticleSystem>()) if (ps.playOnAwake) ps.Play();
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!mb.destroyed) Wake(mb);
            }
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static void SleepTree(GameObject go)
        {
            if (!go.active) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) mb.CallDisable();
            foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == go)) c.done = true;
            foreach (Transform child in go.transform.children.ToArray()) SleepTree(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (suspendWake > 0) return;
            if (nowActive) WakeTree(go);
            else
            {
                bool was = go.active;
                go.active = true;
                SleepTree(go);
                go.active = was;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.CallDisable();
                    if (mb.awoken) Message(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken) Message(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        // ---- assets and cloning ----

        /// <summary>Turns a built object into a prefab asset: never awake, never found, kept across loads.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        internal static Object Clone(Object original, Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            suspendWake++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                clone.name = source.name + "(Clone)";
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            }
            finally { suspendWake--; }
            if (suspendWake == 0) WakeTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag; go.layer = source.layer; go.active = source.active;
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rs) ((RectTransform)go.transform).sizeDelta = rs.sizeDelta;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
                ComponentAdded(copy);
            }
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth = 0)
        {
            // Behaviour's own life-cycle state is not copied: a copy wakes, enables and starts anew.
            for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Namespace == "UnityEngine")) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value;
                    if (TryCopy(f.GetValue(from), map, depth, out value)) f.SetValue(to, value);
                }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            // A null field stays null in the copy, whereas Unity's serializer does not keep a
            // field of a custom serializable class null and gives the copy a new instance.
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o) { Object mapped; if (map.TryGetValue(o, out mapped)) copy = mapped; return true; }
            if (depth > 8) return false;
            Type t = value.GetType();
            if (value is Array a)
            {
                Array arr = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e; if (TryCopy(a.GetValue(i), map, depth + 1, out e)) arr.SetValue(e, i); }
                copy = arr;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) { object e; if (TryCopy(item, map, depth + 1, out e)) list.Add(e); }
                copy = list;
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                copy = Activator.CreateInstance(t);
                CopyFields(value, copy, t, map, depth + 1);
                return true;
            }
            return false;
        }

        // ---- UI presses ----

        /// <summary>
        /// A press on a UI object: PointerDown, then PointerUp, to the nearest EventTrigger up its
        /// hierarchy. Nothing happens when the object is inactive, its Button is not interactable, or
        /// an ancestor CanvasGroup is not interactable or blocks no raycasts.
        /// </summary>
        public static bool Press(GameObject target)
        {
            // No raycast is made and no PointerClick is sent, so an object covered by other UI
            // still gets the press, and EventTrigger PointerClick entries and Button.onClick do
            // not fire, unlike a real pointer press in Unity.
            if (!Pointer(target, EventSystems.EventTriggerType.PointerDown)) return false;
            Deliver(target, EventSystems.EventTriggerType.PointerUp);
            return true;
        }

        /// <summary>One half of a press, for a UI object that is held; the release reaches the pressed object as it is.</summary>
        public static bool Pointer(GameObject target, EventSystems.EventTriggerType type)
        {
            if (type == EventSystems.EventTriggerType.PointerUp) return Deliver(target, type);
            if (target == null || !target.activeInHierarchy) return false;
            UI.Button button = target.GetComponent<UI.Button>();
            if (button != null && !button.interactable) return false;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
            }
            return Deliver(target, type);
        }

        static bool Deliver(GameObject target, EventSystems.EventTriggerType type)
        {
            if (target == null) return false;
            EventSystems.EventTrigger trigger = target.GetComponentInParent<EventSystems.EventTrigger>();
            if (trigger == null) return false;
            trigger.Fire(type, new EventSystems.PointerEventData(EventSystems.EventSystem.current)
            { selectedObject = target, lastPress = target });
            return true;
        }
    }
}
