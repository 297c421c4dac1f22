// Stand-in for Unity's engine (UnityEngine), which no registry serves. It holds only the members the
// games call, plus Engine: the small frame loop that the engine runs (Start, Update, coroutines,
// Invoke, Destroy, trigger overlaps of boxes, OnMouseDown, scene loading). It is not Unity: nothing
// is drawn or heard, animations only remember their clip, and positions are world positions that
// children follow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Prints only x and y, unlike Unity, whose Vector3 text also shows z.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color clear => new Color(0, 0, 0, 0);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 480 by 800 screen, unlike Unity, which reports the device's actual size; the
        /// camera mapping below depends on these values.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The float range here never returns max itself, unlike Unity's float Random.Range, which
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Saved values live only in memory and are lost when the process ends, unlike Unity's
        /// PlayerPrefs, which are written to storage.
        /// </summary>
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();

        public static int GetInt(string key) => saved.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => saved[key] = value;

        public static void DeleteAll() => saved.Clear();
    }

    public static class Application
    {
        public static bool isEditor;

        public static void LoadLevel(string name) => Engine.next = name;
    }

    public static class Social
    {
        // Sign-in is not rebuilt: nobody is signed in, so no score is ever posted.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social.ReportScore " + score + " to " + board + ": no user is signed in");
            callback(false);
        }
    }

    // Set by the host: the device's tilt, the pointer in screen pixels and whether Fire1 is held.
    public static class Input
    {
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static bool fire1;
        internal static bool fire1Before;

        /// <summary>
        /// Only "Fire1" is known, and any other name gives false, unlike Unity, which raises an
        /// error for a button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && fire1;

        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !fire1Before;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and a component passed in fails the cast,
            // unlike Unity, which copies the component's object and returns the copied component.
            var copy = Copy((GameObject)original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone is shallow: a copied script's fields that point into the
                // original object or its children still point at the originals, unlike Unity,
                // which redirects them to the matching copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }

                copy.components.Add(clone);
            }

            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }

            return copy;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here; Unity also accepts a single component and
        /// removes just that.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();

        // An AudioSource set to play on awake starts when its object is activated.
        public void SetActive(bool value)
        {
            if (value && !activeSelf && audio?.playOnAwake == true)
            {
                audio.Play();
            }

            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Of several active matches the newest is found.
        public static GameObject Find(string name) =>
            Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.LastOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 at;
        Transform up;

        public Vector3 position
        {
            get => at;
            set
            {
                foreach (var child in children)
                {
                    child.position += value - at;
                }

                at = value;
            }
        }

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Renderer : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        public string lastPlayed;

        public void Play(string animation = "default") => lastPlayed = animation;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool mute, isPlaying, playOnAwake;

        /// <summary>
        /// isPlaying stays true until Pause or Stop, unlike Unity, where it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color;
    }

    // An orthographic camera: orthographicSize world units from the screen's middle to its top.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0) * UnitsPerPixel;

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            (p - transform.position) * (1 / UnitsPerPixel) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
    }

    // A box of size (scaled by the object's localScale) around the object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Vector3 p, float halfWidth, float halfHeight) =>
            Math.Abs(p.x - transform.position.x) < HalfWidth + halfWidth &&
            Math.Abs(p.y - transform.position.y) < HalfHeight + halfHeight;

        internal bool Overlaps(Collider2D other) =>
            Overlaps(other.transform.position, other.HalfWidth, other.HalfHeight);

        /// <summary>
        /// Only the object's own localScale counts here, not its parents' scales as in Unity.
        /// </summary>
        float HalfWidth => Math.Abs(size.x * transform.localScale.x) / 2;
        float HalfHeight => Math.Abs(size.y * transform.localScale.y) / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The games cast with Vector2.zero: a point test, the newest collider under the point first.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Engine.Colliders().LastOrDefault(c => c.Overlaps(origin, 0, 0)) };
    }

    // The engine's own part, driven by the host: it builds scenes through builder, runs frames and clicks.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> builder;
        public static string scene;
        internal static string next;
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new();
        internal static readonly List<(GameObject target, float due)> destroys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Load(string name)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            scene = name;
            next = null;
            builder(name);
        }

        // Takes a built object and its children out of the scene, as a prefab to Instantiate.
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            original.transform.children.ForEach(c => Prefab(c.gameObject));
            return original;
        }

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame(1 / 60f);
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }

            Touch();
            foreach (var b in behaviours.Where(b => b.isActiveAndEnabled && b.started))
            {
                Send(b, "Update", null);
            }

            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.gameObject.destroyed)
                {
                    Send(i.owner, i.method, null);
                }
            }

            foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }

            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }

            Input.fire1Before = Input.fire1;
            if (next != null)
            {
                Load(next);
            }
        }

        public static void Click(GameObject target) => Send(target, "OnMouseDown", null);

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null);

        // A coroutine runs on until it waits; it ends with its object's deactivation or destruction.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject.activeInHierarchy && routine.MoveNext())
            {
                // A coroutine started during Start or Update that yields null is due at once and
                // runs its next step later in that same frame, unlike Unity, which resumes it in
                // the next frame.
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // Sends OnTriggerEnter2D to both objects of each pair of boxes that began to overlap.
        static void Touch()
        {
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    // Any two boxes take part here, with no rigidbody or trigger setting needed,
                    // unlike Unity, which sends OnTriggerEnter2D only when one collider is a
                    // trigger and one object has a Rigidbody2D.
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }

            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }

            touching = now;
        }

        static void Send(GameObject target, string message, object argument)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, argument);
            }
        }

        // Calls a message method, public or not, with the argument if it takes one; an IEnumerator result runs as a coroutine.
        static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }

            var arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        static void Remove(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            target.transform.children.ToList().ForEach(c => Remove(c.gameObject));
        }
    }
}
