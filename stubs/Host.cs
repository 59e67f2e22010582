// Stand-in for the Unity engine's player loop (plain, not Unity's code). Host holds the host's own members,
// those Unity itself would own: scenes and prefabs, frames and time, keys, platform, ground; World runs the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(),
            keysHeld = new HashSet<KeyCode>();
        /// <summary>
        /// Every frame is given this fixed step as Time.deltaTime; in Unity deltaTime is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool quit;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static GameObject Prefab(string name)
        {
            return prefabs[name] = new GameObject(name, false);
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count && !quit; i++) World.Frame();
        }

        // A key pressed is down for that frame and held until released; released, it is up for that frame.
        public static void Press(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }
        public static void Release(KeyCode key) { keysUp.Add(key); keysHeld.Remove(key); }
        public static void Ground(CharacterController controller, bool grounded) => controller.grounded = grounded;

        // Another peer of the legacy network, played by the host: it connects, instantiates its player and leaves.
        public static NetworkPlayer PeerJoins()
        {
            var peer = new NetworkPlayer(++Network.lastPlayer);
            Network.peers.Add(peer);
            World.Broadcast("OnPlayerConnected", peer);
            return peer;
        }

        public static GameObject InstantiateFrom(NetworkPlayer peer, GameObject prefab, Vector3 position, Quaternion rotation) =>
            Network.Spawn(peer, prefab, position, rotation);

        public static void PeerLeaves(NetworkPlayer peer)
        {
            Network.peers.Remove(peer);
            World.Broadcast("OnPlayerDisconnected", peer);
        }

        /// <summary>Empties the scene and every engine, network and PUN state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var root in World.roots.ToList()) World.Destroy(root);
            PlayerPrefs.values.Clear();
            keysDown.Clear(); keysUp.Clear(); keysHeld.Clear();
            quit = false; deltaTime = 0.02f; platform = RuntimePlatform.Android;
            Application.loadedLevelName = null;
            Network.Reset();
            PhotonServer.Reset();
        }
    }

    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int loading;

        internal static void AddRoot(GameObject go) { go.isRoot = true; roots.Add(go); }

        internal static IEnumerable<GameObject> All()
        {
            IEnumerable<GameObject> Walk(GameObject go) =>
                new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Walk(c.gameObject)));
            return roots.ToList().SelectMany(Walk);
        }

        internal static List<T> Live<T>() => All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Runs a scene builder; its scripts Awake once the whole scene is there, as after a load.</summary>
        internal static void Load(string name, bool additive)
        {
            // An unregistered name changes nothing and reports nothing here; Unity logs an error
            // for a level it cannot load.
            if (!Host.scenes.TryGetValue(name, out var build)) return;
            Application.loadedLevelName = name;
            if (!additive) foreach (var root in roots.ToList()) Destroy(root);
            var before = roots.ToList();
            loading++;
            try { build(); } finally { loading--; }
            foreach (var root in roots.Except(before).ToList()) if (root.activeInHierarchy) Activated(root);
        }

        /// <summary>The object has just become active in the scene: its scripts Awake once, animations start.</summary>
        internal static void Activated(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy) return;
            foreach (var component in go.components.ToList())
            {
                if (component is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    // No OnEnable is sent here, whereas Unity sends OnEnable right after Awake.
                    Call(script, "Awake", new object[0]);
                }
                component.Activated();
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelfValue) Activated(child.gameObject);
        }

        /// <summary>
        /// Each host frame runs FixedUpdate exactly once, then Update; Unity runs FixedUpdate on
        /// its own fixed timestep, zero or several times per frame, and also calls LateUpdate,
        /// which this loop never does.
        /// </summary>
        internal static void Frame()
        {
            PhotonServer.Service();
            var scripts = Live<MonoBehaviour>().Where(s => s.awoken).ToList();
            bool Runs(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
            foreach (var s in scripts.Where(s => !s.started && Runs(s))) { s.started = true; Call(s, "Start", new object[0]); }
            foreach (var s in scripts.Where(Runs)) Call(s, "FixedUpdate", new object[0]);
            foreach (var s in scripts.Where(Runs)) Call(s, "Update", new object[0]);
            foreach (var animation in Live<Animation>().Where(a => a.enabled)) animation.Step(Time.deltaTime);
            Host.keysDown.Clear();
            Host.keysUp.Clear();
        }

        /// <summary>Sends a message to every script of the active scene, as Unity's network callbacks are sent.</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var script in Live<MonoBehaviour>().Where(s => s.awoken)) if (!script.destroyed) Call(script, message, args);
        }

        /// <summary>Calls the method of that name whatever its access; a last parameter the caller leaves out
        /// (a message info) gets its type's default. Returns false when the script has no such method.</summary>
        internal static bool Call(object target, string name, object[] args, Func<MethodInfo, bool> accept = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[(type, name)] = found = list.ToArray();
            }
            var method = found.FirstOrDefault(m => m.GetParameters().Length == args.Length && (accept == null || accept(m)))
                ?? found.FirstOrDefault(m => m.GetParameters().Length == args.Length + 1 && (accept == null || accept(m)));
            if (method == null) return false;
            var parameters = method.GetParameters();
            if (parameters.Length > args.Length) args = args.Append(Activator.CreateInstance(parameters[args.Length].ParameterType)).ToArray();
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static void Destroy(GameObject go)
        {
            if (go == null || go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            void Mark(GameObject g)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                foreach (var child in g.transform.children) Mark(child.gameObject);
            }
            Mark(go);
        }

        /// <summary>Object.Instantiate: copies the hierarchy and its serialized fields as Unity's serializer
        /// does, puts the copy in the scene and lets it Awake; beforeAwake runs first (PUN's view set-up).</summary>
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation, Action<GameObject> beforeAwake)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Clone(GameObject source)
            {
                var copy = new GameObject(source.name, false) { activeSelfValue = source.activeSelfValue, layer = source.layer, tag = source.tag };
                map[source] = copy;
                foreach (var component in source.components)
                    map[component] = component.GetType() == typeof(Transform)
                        ? copy.transform
                        : copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                foreach (var child in source.transform.children)
                {
                    var childCopy = Clone(child.gameObject).transform;
                    childCopy.parentTransform = copy.transform;
                    copy.transform.children.Add(childCopy);
                }
                return copy;
            }
            var root = Clone(original);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            root.name = original.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            AddRoot(root);
            beforeAwake?.Invoke(root);
            if (root.activeInHierarchy) Activated(root);
            return root;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            var stubs = typeof(World).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && (field.IsPublic || t.Assembly == stubs))
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Events.UnityEventBase e: return e.CopyPersistent(map);
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            // A field whose type is a class not marked Serializable is shared by reference with
            // the copy; Unity's serializer skips such fields, so the copy keeps what its own
            // initializer gives.
            if (type.IsValueType || (type.Attributes & TypeAttributes.Serializable) == 0) return value;
            var clone = Activator.CreateInstance(type, true);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
