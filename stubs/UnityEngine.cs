// Stand-in for the Unity engine: the members the scripts in src/ call, and a frame loop for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine {
    public class SerializeField : Attribute { }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 zero => default;
        public Vector2 normalized { get { float m = MathF.Sqrt(x * x + y * y); return m > 0 ? this * (1 / m) : zero; } }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 zero => default;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    }

    public struct Ray { }

    public struct LayerMask {
        public int value;
        public static implicit operator LayerMask(int mask) => new() { value = mask };
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application {
        public static bool quit;
        /// <summary>
        /// Only sets a flag that Run checks, whereas Unity's Application.Quit closes the player.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the current window size.
        /// </summary>
        public const int width = 1920, height = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public enum KeyCode { Space }

    public static class Input {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta, mouseAxes;
        public static HashSet<int> buttonsDown = new();
        public static HashSet<KeyCode> keys = new();
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseAxes.x : axisName == "Mouse Y" ? mouseAxes.y : 0;
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Gives the same result as GetKeyDown here; in Unity, GetKey stays true for every frame
        /// the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public class GameObject {
        public static List<GameObject> all = new();
        public string name, tag;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, it sends no OnEnable or OnDisable to the object's
        /// components.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            T component = new() { gameObject = this };
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == typeof(UnityEvent) && f.GetValue(component) == null) f.SetValue(component, new UnityEvent());
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Any tag string is accepted and an undefined one gives null, unlike Unity, which throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        public void SendMessage(string methodName, object value = null) {
            // A method that no component has is skipped silently, unlike Unity's default, which
            // logs an error.
            foreach (Component c in components.ToList()) c.Call(methodName, value);
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, object value = null) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, value == null ? null : new[] { value });
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Behaviour : Component {
        bool on = true;
        internal bool awake, started;

        public bool enabled {
            get => on;
            set { if (on == value) return; on = value; if (awake) Call(value ? "OnEnable" : "OnDisable"); }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Camera : Behaviour {
        public float orthographicSize = 5;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        internal Vector2 halfView => new(orthographicSize * Screen.width / Screen.height, orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new(transform.position.x + (p.x * 2 / Screen.width - 1) * halfView.x,
            transform.position.y + (p.y * 2 / Screen.height - 1) * halfView.y, transform.position.z + p.z);
    }

    public struct ContactFilter2D {
        public bool useTriggers;
        public LayerMask layerMask;
    }

    public class Collider2D : Component {
        public Vector2 size = new(1, 1);
        public bool isTrigger;

        internal bool Touches(Vector2 center, Vector2 otherSize) => Engine.Within(center, transform.position, (size + otherSize) * 0.5f);

        public int Overlap(ContactFilter2D filter, Collider2D[] results) {
            int count = 0;
            foreach (Collider2D c in Engine.Active<Collider2D>())
                if (c != this && count < results.Length && c.Touches(transform.position, size) && (filter.useTriggers || !c.isTrigger)
                    && (filter.layerMask.value >> c.gameObject.layer & 1) != 0)
                    results[count++] = c;
            return count;
        }
    }

    public class Renderer : Component {
        internal bool visible;
    }

    public class SpriteRenderer : Renderer {
        public Color color = new(1, 1, 1, 1);
        public Sprite sprite;
    }

    public enum TextureFormat { RGBA32 }

    public class Texture {
        public int width, height;
        public byte[] pixels;

        internal Texture(int width, int height) => (this.width, this.height, pixels) = (width, height, new byte[width * height * 4]);
    }

    public class Texture2D : Texture {
        /// <summary>
        /// Format, mip count and linear are ignored, unlike Unity, where they set the texture's
        /// format and mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear) : base(width, height) { }
    }

    public class RenderTexture : Texture {
        public int mipmapCount => 1;
        public RenderTexture(int width, int height) : base(width, height) { }
    }

    public static class Graphics {
        public static void CopyTexture(Texture src, Texture dst) {
            if (src.width != dst.width || src.height != dst.height) throw new ArgumentException("the sizes differ");
            src.pixels.CopyTo(dst.pixels, 0);
        }
    }

    public class Sprite {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// Pivot and pixels per unit are dropped, unlike Unity, where they place and scale the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new() { texture = texture, rect = rect };
    }

    public class AudioClip {
        public string name;
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Prints the clip name instead of playing audio.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Animator : Behaviour {
        public void SetTrigger(string name) => Console.WriteLine("trigger: " + name);
    }

    public static class Engine {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        internal static List<T> Active<T>() => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        internal static bool Within(Vector2 p, Vector2 center, Vector2 half) => MathF.Abs(p.x - center.x) <= half.x && MathF.Abs(p.y - center.y) <= half.y;

        public static void Clear() {
            GameObject.all.Clear();
            touching.Clear();
            Input.mousePosition = default;
            Application.quit = false;
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            foreach (Behaviour b in Active<Behaviour>().Where(b => !b.awake)) {
                b.awake = true;
                b.Call("Awake");
                if (b.enabled) b.Call("OnEnable");
            }
            foreach (Behaviour b in Active<Behaviour>().Where(b => b.enabled && !b.started)) {
                b.started = true;
                b.Call("Start");
            }

            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j].transform.position, colliders[j].size))
                        now.Add((colliders[i], colliders[j]));
            // Trigger messages go to any two overlapping colliders on different objects, whereas
            // Unity needs a trigger among them and a Rigidbody2D.
            foreach ((var pairs, string method) in new[] { (now.Except(touching).ToList(), "OnTriggerEnter2D"), (touching.Except(now).ToList(), "OnTriggerExit2D") })
                foreach ((Collider2D a, Collider2D b) in pairs) {
                    a.gameObject.SendMessage(method, b);
                    b.gameObject.SendMessage(method, a);
                }
            touching = now;

            Camera cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null) {
                Vector2 point = cam.ScreenToWorldPoint(Input.mousePosition);
                foreach (Collider2D c in colliders.Where(c => c.Touches(point, Vector2.zero))) c.gameObject.SendMessage("OnMouseDown");
            }

            foreach (string method in new[] { "Update", "LateUpdate" })
                foreach (Behaviour b in Active<Behaviour>().Where(b => b.started && b.enabled && b.gameObject.activeSelf)) b.Call(method);

            cam = Camera.main;
            foreach (Renderer r in GameObject.all.SelectMany(g => g.components).OfType<Renderer>().ToList()) {
                bool seen = cam != null && r.gameObject.activeSelf && Within(r.transform.position, cam.transform.position, cam.halfView);
                if (seen == r.visible) continue;
                r.visible = seen;
                r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
            }

            Input.mouseAxes = Input.mouseScrollDelta = Vector2.zero;
            Input.buttonsDown.Clear();
            Input.keys.Clear();
        }
    }
}
