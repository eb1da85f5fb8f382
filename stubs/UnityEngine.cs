// Stand-in for the Unity engine: plain objects and a player loop, with no rendering, physics or sound output.
// Its transforms have no parents, so their local values are their world values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // hands back the original, placed and woken
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity clones the original; this stub returns it, so all callers share one object.
            var g = (GameObject)original;
            g.transform.position = position;
            g.transform.rotation = rotation;
            g.SetActive(true);
            return g;
        }

        public static void Destroy(Object obj)
        {
            var g = (GameObject)obj;
            // Removed at once without OnDisable; Unity destroys after the current frame's updates
            // and calls OnDisable first.
            Engine.objects.Remove(g);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) b.Call("OnDestroy");
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf) SetActive(true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable, unlike Unity.
            activeSelf = value;
            if (value)
                foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
        }

        public void SendMessage(string methodName, object value)
        {
            // A missing receiver is ignored; Unity's SendMessage logs an error by default.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            // Re-enabling calls no OnEnable, unlike Unity.
            set { if (on && !value) Call("OnDisable"); on = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        const float Rad = MathF.PI / 180;
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        // Unity turns about z, then x, then y: the order of yaw, pitch and roll
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var p = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(p.X, p.Y, p.Z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                return new Vector3(Deg(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                    Deg(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Deg(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Deg(float radians) => (radians / Rad + 360) % 360;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Clamp((value - a) / (b - a), 0, 1);
        public static float Abs(float f) => Math.Abs(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is only stored; Unity plays the clip when the source wakes.
        /// </summary>
        public bool loop, playOnAwake = true;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("play " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("stop " + clip?.name);
        }
    }

    public static class Resources
    {
        public static Dictionary<string, Object> items = new Dictionary<string, Object>();
        public static Object Load(string path) => items.GetValueOrDefault(path);
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An unset axis reads 0; Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // not Unity's: the player loop, which the example drives frame by frame
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour b;
            while ((b = Live().FirstOrDefault(m => !m.started)) != null)
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var m in Live().ToList())
                if (m.enabled) m.Call("Update");
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled);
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
        static Scene active;
        public static Scene GetActiveScene() => active;

        // loads no scene file: it empties the scene and names it, for the example to lay out
        public static void LoadScene(string sceneName)
        {
            Engine.objects.Clear();
            active.name = sceneName;
        }
    }
}
