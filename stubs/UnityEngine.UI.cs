// Stand-in for Unity's UI and events (plain, not Unity's code): widgets keep their values; a click is
// onClick.Invoke() from the host. Persistent listeners are the ones Unity's inspector wires; a listener whose
// object has been destroyed is not called.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();
        internal abstract UnityEventBase CopyPersistent(Dictionary<Object, Object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> runtime = new List<UnityAction>();
        public void AddListener(UnityAction call) => runtime.Add(call);

        public void Invoke()
        {
            foreach (var call in persistent.ToList()) if (!call.target.destroyed) World.Call(call.target, call.method, call.args);
            foreach (var call in runtime.ToList()) if (!(call.Target is Object o && o.destroyed)) call();
        }

        internal override UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            copy.persistent.AddRange(persistent.Select(p => (map.TryGetValue(p.target, out var t) ? t : p.target, p.method, p.args)));
            return copy;
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;

    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) =>
            unityEvent.persistent.Add(((Object)call.Target, call.Method.Name, new object[0]));

        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) =>
            unityEvent.persistent.Add(((Object)call.Target, call.Method.Name, new object[] { argument }));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { }
    /// <summary>
    /// Setting value is a plain field write here and raises no change event, unlike Unity's
    /// Dropdown, whose value setter invokes onValueChanged when the value changes.
    /// </summary>
    public class Dropdown : MonoBehaviour { public int value; }
    public class Scrollbar : MonoBehaviour { public float value; }
    public class ScrollRect : MonoBehaviour { public Scrollbar verticalScrollbar; }
    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }

    public class InputField : MonoBehaviour
    {
        public string text = "";
        public Image image;
    }
}
