// Stand-in for the Unity engine (plain, not Unity's code): objects, components, transforms, maths and
// the scene with its lifecycle, as far as the scripts in src/ use them. The host's own members are in Host.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        [NonSerialized] internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        /// <summary>
        /// These three methods take only GameObjects here, and a component fails the cast. Unity
        /// also clones or destroys a single component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)World.Copy((GameObject)(Object)original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Copy((GameObject)original, position, rotation, null);
        public static void Destroy(Object obj) => World.Destroy((GameObject)obj);
        /// <summary>
        /// This gives only the name, unlike Unity, whose ToString also appends the object's type in
        /// parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, isRoot;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            if (inScene) World.AddRoot(this);
        }

        public bool activeSelf => activeSelfValue;
        public bool active => activeInHierarchy;
        public bool activeInHierarchy => activeSelfValue && !destroyed &&
            (transform.parent == null ? isRoot : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            if (activeInHierarchy) World.Activated(this);
        }

        internal Component Attach(Component component)
        {
            component.go = this;
            if (component is Transform t)
            {
                if (transform != null) { t.CopyPlace(transform); components.Remove(transform); }
                transform = t;
                components.Insert(0, t);
            }
            else components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy) World.Activated(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Walk(GameObject go)
            {
                found.AddRange(go.components.OfType<T>());
                foreach (var child in go.transform.children)
                    if (includeInactive || child.gameObject.activeSelfValue) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                World.Call(script, methodName, value == null ? new object[0] : new[] { value });
        }

        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            if (path.Length > 1)
            {
                var at = World.roots.FirstOrDefault(r => r.name == path[0] && r.activeInHierarchy);
                for (int i = 1; at != null && i < path.Length; i++)
                    at = at.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.name == path[i] && c.activeInHierarchy);
                return at;
            }
            return World.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        internal virtual void Activated() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag here. Unity's enabled setter also runs a script's OnEnable or
        /// OnDisable, and the stub runs neither.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent => parentTransform;

        /// <summary>
        /// The local position is kept, so the world position changes. Unity's SetParent(parent)
        /// keeps the world position instead and recomputes the local one.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else World.roots.Remove(gameObject);
            gameObject.isRoot = newParent == null;
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else World.roots.Add(gameObject);
            if (gameObject.activeInHierarchy) World.Activated(gameObject);
        }

        internal void CopyPlace(Transform from)
        {
            parentTransform = from.parentTransform;
            children.AddRange(from.children);
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(from)] = this;
        }

        /// <summary>
        /// Transforms have no scale here. In Unity a parent's scale also enters the mapping between
        /// local and world positions.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            var half = degrees * MathF.PI / 360f;
            var s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public Vector3 eulerAngles
        {
            get
            {
                static float Deg(float radians) => ((radians * 180f / MathF.PI) % 360f + 360f) % 360f;
                var sinX = 2 * (w * x - y * z);
                var ex = MathF.Asin(Math.Clamp(sinX, -1f, 1f));
                var ey = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                var ez = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                // At x = ±90 y and z turn about the same axis: as Unity, z is 0 and y takes the whole turn.
                if (MathF.Abs(sinX) > 0.999999f) (ey, ez) = (MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z)), 0);
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }
}
