// Stand-in for Unity's built-in components and static services (plain, not Unity's code): they keep what
// they are given, for the host to read; legacy Animation plays clips over the host's frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }
    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class TextMesh : Component { public string text = ""; }
    public class Collider : Component { }
    public class AnimationEvent { public float time; public string functionName; }

    public class CharacterController : Collider
    {
        [NonSerialized] internal bool grounded;
        public bool isGrounded => grounded;
        // The ground the host gives holds the controller: a grounded move goes no lower.
        public void Move(Vector3 motion) => transform.position = transform.position + (grounded && motion.y < 0 ? new Vector3(motion.x, 0, motion.z) : motion);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float maxDistance = 500;
        [field: NonSerialized] public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once played and no sound is made; in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();
        [NonSerialized] readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void Play(string stateName, int layer = -1) => states[Math.Max(layer, 0)] = stateName;
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        /// <summary>
        /// An unset layer weighs 0 here, the base layer too; in Unity the base layer's weight is
        /// always 1.
        /// </summary>
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out var w) ? w : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(states.TryGetValue(layerIndex, out var s) ? s : null);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4 }

    public class AnimationClip : Object
    {
        public float length;
        internal List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public class AnimationState
    {
        public float speed = 1, time, length;
        public WrapMode wrapMode;
        internal bool playing;
        internal AnimationClip clip;
    }

    /// <summary>Legacy Animation: one clip plays at a time and advances by deltaTime x speed each frame;
    /// a Default/Once/Clamp clip stops at its end. The default clip plays when the object becomes active.
    /// A clip's events the time passes are sent to the object's scripts, each cycle of a looping clip.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States => states ??= clips.ToDictionary(c => c.name, c => new AnimationState { length = c.length, clip = c });

        public void AddClip(AnimationClip newClip, string newName)
        {
            clips.Add(new AnimationClip { name = newName, length = newClip.length, events = newClip.events });
            states = null;
        }

        public AnimationState this[string name] => States.TryGetValue(name, out var state) ? state : null;
        public bool isPlaying => States.Values.Any(s => s.playing);
        public bool IsPlaying(string name) => this[name]?.playing == true;

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var other in States.Values.Where(s => s != state)) { other.playing = false; other.time = 0; }
            if (!state.playing) { state.playing = true; state.time = 0; }
            return true;
        }

        internal void Step(float deltaTime)
        {
            foreach (var state in States.Values.Where(s => s.playing).ToList())
            {
                var from = state.time;
                state.time += deltaTime * state.speed;
                var mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
                // Loop and PingPong both run on forward here, while Unity plays PingPong back and
                // forth.
                var stops = (mode == WrapMode.Default || mode == WrapMode.Once) && state.time >= state.length;
                for (var cycle = (int)(from / state.length); cycle <= (stops ? 0 : (int)(state.time / state.length)); cycle++)
                    foreach (var evt in state.clip.events.OrderBy(e => e.time))
                    {
                        var at = cycle * state.length + evt.time;
                        if (state.playing && from <= at && (stops ? at <= state.length : at < state.time)) gameObject.SendMessage(evt.functionName);
                    }
                if (stops && state.playing) { state.playing = false; state.time = 0; }
            }
        }

        internal override void Activated()
        {
            if (clip == null) return;
            foreach (var state in States.Values) state.playing = false;
            Play(clip.name);
        }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => Host.platform;
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => World.Load(name, false);
        /// <summary>
        /// The level loads at once and nothing is returned; Unity's async load returns an
        /// AsyncOperation and finishes over later frames.
        /// </summary>
        public static void LoadLevelAdditiveAsync(string levelName) => World.Load(levelName, true);
        public static void Quit() => Host.quit = true;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public enum KeyCode { Space, A, D, S, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
    }

    public static class Time { public static float deltaTime => Host.deltaTime; }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Resources
    {
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out var prefab) ? prefab : null;
    }
}
