// Stand-in for the Unity player loop (no engine here): the world's objects, lifecycle messages, frames,
// Invoke, coroutines, Destroy, scene loading and prefab cloning. The host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class InvokeEntry { public MonoBehaviour target; public string method; public float due, repeat; }

        static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<GameObject> dormantCreated = new List<GameObject>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int dormant, prefabBuilding;
        static string pendingScene;

        /// <summary>Raised by Reset, so that static singletons can be cleared between runs.</summary>
        public static event Action OnReset;

        public static void AddScene(string name, Action build) { scenes[name] = build; }
        public static void AddPrefab(string path, Action<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

        public static void Reset()
        {
            foreach (GameObject go in world.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            world.Clear(); dormantCreated.Clear(); startQueue.Clear(); destroyQueue.Clear();
            invokes.Clear(); coroutines.Clear(); prefabs.Clear();
            dormant = prefabBuilding = 0;
            pendingScene = null;
            DG.Tweening.DOTween.KillAll();
            Time.ResetClock();
            Input.ResetAll();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = string.Empty;
            OnReset?.Invoke();
        }

        public static IEnumerable<GameObject> SceneObjects() { return world.Where(g => !g.destroyed).ToArray(); }

        internal static void Register(GameObject go)
        {
            if (prefabBuilding > 0) { go.isPrefab = true; return; }
            world.Add(go);
            if (dormant > 0) dormantCreated.Add(go);
        }

        static bool Live(GameObject go) { return !go.isPrefab && dormant == 0; }

        internal static void ComponentAdded(Component c)
        {
            if (Live(c.owner) && c.owner.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                CallMessage(c, "Awake", null);
            }
            if (!c.destroyed && c.owner.activeInHierarchy) SetEnabledState(c, !(c is Behaviour b) || b.enabled);
        }

        static void SetEnabledState(Component c, bool on)
        {
            if (c.enabledCalled == on) return;
            c.enabledCalled = on;
            CallMessage(c, on ? "OnEnable" : "OnDisable", null);
            if (on && !c.started && !startQueue.Contains(c)) startQueue.Add(c);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || !Live(b.owner) || !b.owner.activeInHierarchy) return;
            if (!b.awoken) Awaken(b); else SetEnabledState(b, b.enabled);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!Live(go)) return;
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                GameObject g = t.gameObject;
                if (g != go && !g.activeSelf) continue;
                if (g != go && !g.activeInHierarchy && nowActive) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (nowActive) Awaken(c);
                    else if (c.awoken) SetEnabledState(c, false);
                }
                if (!nowActive) foreach (Coroutine co in coroutines) if (co.owner != null && co.owner.owner == g) co.done = true;
            }
        }

        static void EndDormant()
        {
            if (--dormant > 0) return;
            GameObject[] created = dormantCreated.ToArray();
            dormantCreated.Clear();
            foreach (GameObject go in created)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
        }

        // ---- messages -------------------------------------------------------------------------
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            return methodCache[key] = found;
        }

        /// <summary>Calls the method of that name on the component, with the value when it takes one.</summary>
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo withArg = FindMethod(c.GetType(), name, 1);
            MethodInfo noArg = FindMethod(c.GetType(), name, 0);
            object result;
            try
            {
                if (withArg != null && (value != null || noArg == null))
                    result = withArg.Invoke(c, new[] { Convert(value, withArg.GetParameters()[0].ParameterType) });
                else if (noArg != null) result = noArg.Invoke(c, null);
                else return false;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        // ---- frames ---------------------------------------------------------------------------
        public static void Run(float seconds, float frame = 1f / 30f)
        {
            int frames = (int)Math.Round(seconds / frame);
            for (int i = 0; i < frames; i++) Frame(frame);
        }

        public static void Frame(float dt = 1f / 30f)
        {
            if (pendingScene != null) LoadScene(pendingScene);
            Time.Advance(dt);
            foreach (Component c in startQueue.ToArray())
            {
                startQueue.Remove(c);
                if (c.started || c.destroyed || !c.enabledCalled) continue;
                c.started = true;
                CallMessage(c, "Start", null);
            }
            // No FixedUpdate is sent; Unity calls FixedUpdate on its fixed timestep, zero or more
            // times before each Update.
            Broadcast("Update");
            foreach (InvokeEntry e in invokes.Where(e => e.due <= Time.time).ToArray())
            {
                if (e.repeat >= 0) e.due += Math.Max(e.repeat, 0.0001f); else invokes.Remove(e);
                if (e.target) CallMessage(e.target, e.method, null); else invokes.Remove(e);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (!co.owner || !co.owner.owner.activeInHierarchy)) co.done = true;
                if (!co.done && co.Ready) co.Step();
            }
            coroutines.RemoveAll(co => co.done);
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            Broadcast("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it several times per frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
        }

        static void Broadcast(string message)
        {
            // Objects get each message in the order they entered the world list; Unity sets no
            // order between different scripts unless a script execution order is given.
            foreach (GameObject go in world.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c.started && !c.destroyed && c.enabledCalled && FindMethod(c.GetType(), message, 0) != null && go.activeInHierarchy)
                        CallMessage(c, message, null);
            }
        }

        // ---- destroy --------------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (c.awoken && c.enabledCalled) SetEnabledState(c, false);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.parentField?.children.Remove(go.transform);
                go.destroyed = true;
                world.Remove(go);
            }
            else if (obj is Component c)
            {
                // A Transform is skipped silently; Unity logs an error saying it can't destroy a
                // Transform component.
                if (c is Transform) return;
                if (c.awoken && c.enabledCalled) SetEnabledState(c, false);
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            bool wasAwake = c.awoken;
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
            if (wasAwake) CallMessage(c, "OnDestroy", null);
        }

        // ---- scenes and prefabs ---------------------------------------------------------------
        /// <summary>Asks for a scene load at the start of the next frame, as Unity does.</summary>
        internal static void RequestScene(string name) { pendingScene = name; }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            // An unknown scene throws here; Unity logs an error and leaves the current scene
            // loaded.
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not in the build.");
            foreach (GameObject go in world.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.Key.destroyed);
            Application.loadedLevelName = name;
            dormant++;
            try { build(); }
            finally { EndDormant(); }
        }

        internal static Object LoadResource(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            prefabBuilding++;
            try
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                // A path with no builder still yields an empty prefab named after its last
                // segment, so "Items/Coin" gives "Coin"; Unity's Resources.Load returns null for a
                // path it can't find.
                if (prefabBuilders.TryGetValue(path, out Action<GameObject> build)) build(prefab);
            }
            finally { prefabBuilding--; }
            return prefabs[path] = prefab;
        }

        /// <summary>Sends OnTriggerEnter/Exit to both objects (and the rigidbody's object of each) with the other's collider.</summary>
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            // Sent whatever the colliders' isTrigger flags or Rigidbodies are; Unity sends trigger
            // messages only when at least one collider is a trigger and at least one object has a
            // Rigidbody.
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            foreach (var (target, other) in new[] { (a, cb), (b, ca) })
            {
                Rigidbody body = target.GetComponentInParent<Rigidbody>();
                foreach (GameObject g in body != null && body.gameObject != target ? new[] { target, body.gameObject } : new[] { target })
                    if (g.activeInHierarchy) g.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }

        // ---- Instantiate ----------------------------------------------------------------------
        internal static GameObject Clone(GameObject original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            dormant++;
            try
            {
                GameObject clone = CloneTree(original, map, pairs);
                clone.name = original.name + "(Clone)";
                Vector3 pos = position ?? original.transform.position;
                Quaternion rot = rotation ?? original.transform.rotation;
                if (parent != null)
                {
                    clone.transform.SetParent(parent, false);
                    if (position.HasValue || worldStays) { clone.transform.position = pos; clone.transform.rotation = rot; }
                }
                else { clone.transform.position = pos; clone.transform.rotation = rot; }
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
                return clone;
            }
            finally { EndDormant(); }
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        static bool IsEngineBase(Type t) { return t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Object); }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (Type t = src.GetType(); t != null && !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || src.GetType().IsDefined(typeof(SerializableAttribute), false);
                    if (TryCopy(f.GetValue(src), serialized, map, out object value)) f.SetValue(dst, value);
                }
        }

        static bool TryCopy(object v, bool serialized, Dictionary<object, object> map, out object result)
        {
            result = v;
            // Value types and strings are copied even from fields that aren't serialized, such as
            // a private int without SerializeField; Unity's Instantiate leaves those at the value
            // the clone's constructor sets.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Delegate) return false;
            if (v is Object o) { if (map.TryGetValue(o, out object m)) result = m; return true; }
            if (map.TryGetValue(v, out object done)) { result = done; return true; }
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                map[v] = copy;
                for (int i = 0; i < arr.Length; i++) { TryCopy(arr.GetValue(i), true, map, out object e); copy.SetValue(e, i); }
                result = copy;
                return true;
            }
            Type type = v.GetType();
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (object item in list) { TryCopy(item, true, map, out object e); copy.Add(e); }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                // The map gives each source object a single copy, so two fields that shared an
                // object still share its copy; Unity's serializer gives each field its own copy
                // unless SerializeReference is used.
                map[v] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && TryCopy(f.GetValue(v), true, map, out object e)) f.SetValue(copy, e);
                result = copy;
                return true;
            }
            // Other objects, such as a Dictionary or a class not marked Serializable, are shared
            // by reference from a serialized field and not copied at all from a private one; Unity
            // serializes neither, so the clone keeps its constructor's value.
            return serialized;
        }
    }
}
