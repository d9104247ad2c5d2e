// A plain stand-in for the Unity engine, which no registry serves: only the members that the game's
// scripts, the ad script and the example call. The host (example/) builds each scene through Host,
// runs the player loop with Host.Frame and passes on the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly SortedDictionary<string, int> Prefs = new SortedDictionary<string, int>();
        internal static string next;
        internal static AsyncOperation pending;

        public static void Reset()
        {
            foreach (GameObject o in Objects.ToArray())
                Object.Destroy(o);
            Prefs.Clear();
            Time.timeScale = 1;
            Time.clock = 0;
            AudioListener.volume = 1;
            Input.acceleration = Vector3.zero;
            next = null;
            pending = null;
        }

        public static void Load(string name)
        {
            foreach (GameObject o in Objects.ToArray())
                if (!o.transform.root.gameObject.kept)
                    Object.Destroy(o);
            Application.loadedLevelName = name;
            next = null;
            pending = null;
            int first = Objects.Count;
            Scenes[name]();
            MonoBehaviour[] scripts = Objects.Skip(first).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in scripts)
                if (b)
                    b.Send("Awake");
            Each(scripts, Begin);
        }

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.clock += Time.deltaTime;
            Component[] live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).ToArray();
            MonoBehaviour[] scripts = live.OfType<MonoBehaviour>().ToArray();
            Each(scripts, Begin);
            // Here FixedUpdate runs exactly once per frame while timeScale is not 0, and only
            // velocity moves bodies. Unity runs as many fixed steps as the elapsed time calls for.
            if (Time.timeScale != 0)
            {
                Each(scripts, b => b.Send("FixedUpdate"));
                foreach (Rigidbody r in live.OfType<Rigidbody>())
                    r.transform.position += r.velocity * Time.fixedDeltaTime;
            }
            Each(scripts, b => b.Send("Update"));
            Each(scripts, b => b.Resume());
            Each(scripts, b => b.Send("LateUpdate"));
            if (pending != null && pending.allowSceneActivation)
                next = pending.name;
            if (next != null)
                Load(next);
        }

        static void Begin(MonoBehaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                b.Send("Start");
            }
        }

        static void Each(MonoBehaviour[] scripts, Action<MonoBehaviour> call)
        {
            foreach (MonoBehaviour b in scripts)
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                    call(b);
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once here, children included; Unity delays the actual
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o)
                return;
            o.destroyed = true;
            GameObject g = o as GameObject;
            if (g is null)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            Host.Objects.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in g.transform.children.ToArray())
                Destroy(child.gameObject);
        }

        /// <summary>
        /// A component argument fails the cast here; Unity accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts, and Awake on first activation.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// No Awake or OnEnable is sent here; Unity calls Awake at once when a component is added
        /// to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// A message that no script answers is skipped in silence here; Unity's SendMessage logs an
        /// error for it by default.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                b.Send(methodName, args);
        }

        public static GameObject Find(string name) { return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        /// <summary>
        /// An undefined tag gives null here, and the tag field accepts any string; Unity throws for
        /// a tag that is not in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public override string ToString() { return GetType().Name; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public override string ToString() { return base.ToString() + (enabled ? "" : " off"); }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public string name;
            public IEnumerator steps;
            public int frame;
            public double wake;
            public bool stopped;
        }

        internal bool started;
        readonly List<Routine> routines = new List<Routine>();

        internal object Send(string message, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(string methodName)
        {
            Routine r = new Routine { name = methodName, steps = (IEnumerator)Send(methodName) };
            routines.Add(r);
            Step(r);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine r in routines)
                if (r.name == methodName)
                    r.stopped = true;
        }

        void Step(Routine r)
        {
            if (!r.steps.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds w = r.steps.Current as WaitForSeconds;
            r.frame = Time.frameCount;
            r.wake = Time.clock + (w == null ? 0 : w.seconds);
        }

        internal void Resume()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.stopped)
                    routines.Remove(r);
                else if (Time.frameCount > r.frame && Time.clock + 1e-6 >= r.wake)
                    Step(r);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Transform root { get { return up == null ? this : up.root; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
        public Vector3 InverseTransformPoint(Vector3 point) { return InverseTransformDirection(point - position); }
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0)
                rotation = Quaternion.Euler(Mathf.Deg(Math.Asin(-d.y / d.magnitude)), Mathf.Deg(Math.Atan2(d.x, d.z)), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        N.Quaternion q;
        public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(Math.PI / 180);
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
        }

        public static Quaternion Inverse(Quaternion a) { return new Quaternion { q = N.Quaternion.Inverse(a.q) }; }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(r.X, r.Y, r.Z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * new Vector3(0, 1, 0), r = this * new Vector3(1, 0, 0);
                return new Vector3(Mathf.Angle(Math.Asin(-f.y)), Mathf.Angle(Math.Atan2(f.x, f.z)), Mathf.Angle(Math.Atan2(r.y, u.y)));
            }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public struct RaycastHit
    {
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

        public static float LerpAngle(float a, float b, float t)
        {
            float d = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (d > 180 ? d - 360 : d), t);
        }

        internal static float Deg(double radians) { return (float)(radians * 180 / Math.PI); }
        internal static float Angle(double radians) { return (Deg(radians) % 360 + 360) % 360; }
    }

    public static class Time
    {
        internal static double clock;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here and Host.Reset clears them; Unity keeps PlayerPrefs on
        /// the device between runs.
        /// </summary>
        public static int GetInt(string key) { int v; return Host.Prefs.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { Host.Prefs[key] = value; }
    }

    public static class Input
    {
        /// <summary>
        /// Assignable here so the host can tilt the device; in Unity it is read-only and comes from
        /// the accelerometer.
        /// </summary>
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { Console.WriteLine("gizmo line " + from + " " + to); }
        public static void DrawWireSphere(Vector3 center, float radius) { Console.WriteLine("gizmo sphere " + center + " " + radius); }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static void LoadLevel(string name) { Host.next = name; }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.pending = new AsyncOperation { name = name }; }
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public class AsyncOperation
    {
        internal string name;
        public bool allowSceneActivation = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWW
    {
        public string error;

        /// <summary>
        /// The request completes inside the constructor and blocks until done; Unity's WWW runs in
        /// the background and is waited on by yielding it or by polling isDone.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                    client.GetStringAsync(url).Wait();
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No gravity, mass or collision acts on the body here; Unity's Rigidbody falls under
        /// gravity by default.
        /// </summary>
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force * Time.fixedDeltaTime; }
        public override string ToString() { return "Rigidbody velocity " + velocity; }
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// These values are only stored: no wheel turns or pushes the body here, and rpm stays 0,
        /// while Unity simulates the wheel from them.
        /// </summary>
        public float steerAngle, motorTorque, brakeTorque, rpm;
        public override string ToString() { return string.Format("WheelCollider steer {0} motor {1} brake {2}", steerAngle, motorTorque, brakeTorque); }
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public override string ToString() { return "AudioSource " + (isPlaying ? "playing" : "stopped"); }
    }

    public class Animation : Behaviour
    {
        public readonly Dictionary<string, float> clips = new Dictionary<string, float>();
        string clip;
        double end;

        public bool Play(string name)
        {
            clip = name;
            // An unknown clip name throws here; Unity's Play returns false instead.
            end = Time.clock + clips[name];
            return true;
        }

        public bool IsPlaying(string name) { return clip == name && Time.clock < end; }
        public override string ToString() { return "Animation" + (IsPlaying(clip) ? " playing " + clip : ""); }
    }

    public class Canvas : Behaviour
    {
        public override string ToString() { return "Canvas " + (enabled ? "shown" : "hidden"); }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Here rect starts at (0, 0) whatever the pivot; Unity places it by the pivot, so the
        /// default centre pivot gives x = -width / 2.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
        public override string ToString() { return "RectTransform " + sizeDelta.x + "x" + sizeDelta.y; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public override string ToString() { return "Text '" + text + "'"; }
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public override string ToString() { return "Image fill " + fillAmount; }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public override string ToString() { return "Button " + (interactable ? "on" : "off"); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
