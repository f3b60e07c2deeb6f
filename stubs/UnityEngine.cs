// Stand-in for the Unity engine, which is not on this machine: only the members that the game's
// scripts (src/) and the host call. The frame loop is in SceneManager.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Copies a GameObject with its components and children, at the root, at that position.
        /// Fields of the copies that pointed at the original or its parts point at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(null, copies);
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored and only a GameObject can be copied in this stub,
            // while Unity applies the rotation and copies any Object.
            copy.transform.localPosition = position;
            foreach (Object part in copies.Values) {
                if (part is MonoBehaviour) {
                    Object.Remap(part, copies);
                }
            }
            return copy;
        }

        /// <summary>
        /// The same copy, typed as the original.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return (T)Object.Instantiate((Object)original, position, rotation);
        }

        private static void Remap(Object part, Dictionary<Object, Object> copies) {
            for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = field.GetValue(part);
                    if (value is Object && copies.ContainsKey((Object)value)) {
                        field.SetValue(part, copies[(Object)value]);
                    } else if (value is Object[]) {
                        Object[] array = (Object[])((Object[])value).Clone();
                        for (int i = 0; i < array.Length; i++) {
                            if (array[i] != null && copies.ContainsKey(array[i])) {
                                array[i] = copies[array[i]];
                            }
                        }
                        field.SetValue(part, array);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the object and its children out of the scene.
        /// </summary>
        public static void Destroy(Object obj) {
            ((GameObject)obj).transform.Attach(null);
            ((GameObject)obj).Remove();
        }

        internal Object Clone() {
            return (Object)this.MemberwiseClone();
        }
    }

    public sealed class GameObject : Object {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            GameObject.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy {
            get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only the flag changes in this stub; Unity also calls OnDisable or OnEnable on the
            // object's enabled scripts.
            this.activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            this.Attach(component);
            return component;
        }

        private void Attach(Component component) {
            component.gameObject = this;
            this.components.Add(component);
            if (component is Collider2D) {
                Physics2D.colliders.Add((Collider2D)component);
            }
        }

        /// <summary>
        /// The first component of type T or of a type derived from it, else null.
        /// </summary>
        public T GetComponent<T>() where T : class {
            foreach (Component component in this.components) {
                if (component is T) {
                    return component as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds only objects active in the hierarchy, as in Unity.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            // A tag that is not defined gives null in this stub, where Unity throws.
            return GameObject.scene.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(this.name);
            copy.tag = this.tag;
            copy.activeSelf = this.activeSelf;
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.Attach(parent);
            copies[this] = copy;
            copies[this.transform] = copy.transform;
            foreach (Component component in this.components) {
                if (!(component is Transform)) {
                    Component part = (Component)component.Clone();
                    if (part is MonoBehaviour) {
                        ((MonoBehaviour)part).started = false;
                    }
                    copies[component] = part;
                    copy.Attach(part);
                }
            }
            foreach (Transform child in this.transform) {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }

        internal void Remove() {
            GameObject.scene.Remove(this);
            Physics2D.colliders.RemoveAll(c => c.gameObject == this);
            foreach (Transform child in this.transform) {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return this.gameObject.transform; }
        }

        public T GetComponent<T>() where T : class {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    /// <summary>
    /// Positions only: the world position adds up the parents' local positions.
    /// </summary>
    public class Transform : Component, IEnumerable {
        public Vector3 localPosition;
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Vector3 position {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
            set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent {
            get { return this.parentTransform; }
            set {
                Vector3 world = this.position;
                this.Attach(value);
                this.position = world;
            }
        }

        internal void Attach(Transform parent) {
            if (this.parentTransform != null) {
                this.parentTransform.children.Remove(this);
            }
            this.parentTransform = parent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() {
            return this.children.ToArray().GetEnumerator();
        }
    }

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion {
        public static Quaternion identity {
            // This stub's Quaternion has no components at all, while Unity's identity is (0, 0, 0,
            // 1).
            get { return new Quaternion(); }
        }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// Orthographic only: screen pixels from the bottom-left corner of Screen.width x
    /// Screen.height, and orthographicSize world units from the centre to the top.
    /// </summary>
    public class Camera : Behaviour {
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main {
            get {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        private float UnitsPerPixel() {
            return 2f * this.orthographicSize / Screen.height;
        }

        public Vector3 ScreenToWorldPoint(Vector3 point) {
            Vector3 centre = this.transform.position;
            float unit = this.UnitsPerPixel();
            return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point) {
            Vector3 centre = this.transform.position;
            float unit = this.UnitsPerPixel();
            return new Vector3((point.x - centre.x) / unit + Screen.width / 2f, (point.y - centre.y) / unit + Screen.height / 2f, point.z - centre.z);
        }
    }

    /// <summary>
    /// The host sets the pointer and the keys before each frame.
    /// </summary>
    public static class Input {
        private static bool buttonDown;
        private static bool buttonUp;
        private static bool escapeHeld;

        public static Vector3 mousePosition { get; set; }

        public static void SetFrame(bool down, bool up, bool escape) {
            Input.buttonDown = down;
            Input.buttonUp = up;
            Input.escapeHeld = escape;
        }

        public static bool GetMouseButtonDown(int button) {
            // Buttons other than 0 always read false in this stub, unlike Unity, which also
            // reports the right and middle buttons.
            return button == 0 && Input.buttonDown;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && Input.buttonUp;
        }

        public static bool GetKey(KeyCode key) {
            // Every key but Escape reads false in this stub, while Unity reports the state of any
            // key.
            return key == KeyCode.Escape && Input.escapeHeld;
        }
    }

    public abstract class Collider2D : Behaviour {
        internal abstract bool Contains(Vector2 point);
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool Contains(Vector2 point) {
            Vector3 centre = this.transform.position;
            // The box ignores the collider's offset and the object's scale and rotation here, all
            // of which Unity's BoxCollider2D takes into account.
            return Math.Abs(point.x - centre.x) <= this.size.x / 2f && Math.Abs(point.y - centre.y) <= this.size.y / 2f;
        }
    }

    public static class Physics2D {
        internal static List<Collider2D> colliders = new List<Collider2D>();

        /// <summary>
        /// Of the colliders active in the hierarchy that hold the point, the one added last.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) {
            for (int i = Physics2D.colliders.Count - 1; i >= 0; i--) {
                Collider2D collider = Physics2D.colliders[i];
                if (collider.gameObject.activeInHierarchy && collider.Contains(point)) {
                    return collider;
                }
            }
            return null;
        }
    }

    public class Sprite : Object {
        public Sprite(string name) {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
    }

    public class TextMesh : Component {
        public string text;
    }

    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    /// <summary>
    /// No sound device here: it only keeps whether its clip is playing.
    /// </summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() {
            this.isPlaying = true;
        }

        public void Stop() {
            this.isPlaying = false;
        }
    }

    public class TextAsset : Object {
        public string text;
    }

    public static class Resources {
        /// <summary>
        /// Reads the file path.* under the Resources folder beside the program, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string[] found = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*");
            if (found.Length == 0) {
                return null;
            }
            TextAsset asset = new TextAsset();
            asset.name = Path.GetFileName(file);
            asset.text = File.ReadAllText(found[0]);
            // Every file found is read as text into a TextAsset, so a request for any other type
            // gives null here, while Unity loads sprites, audio clips and other asset types.
            return asset as T;
        }
    }

    public enum RuntimePlatform {
        LinuxPlayer,
        Android
    }

    public enum KeyCode {
        Escape
    }

    /// <summary>
    /// There is no browser and no process to end here: OpenURL and Quit print what they do, and
    /// Quit sets quitRequested, on which the host stops.
    /// </summary>
    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath;
        public static int targetFrameRate;
        public static bool quitRequested;

        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit() {
            Console.WriteLine("Quit");
            Application.quitRequested = true;
        }
    }

    public static class Screen {
        /// <summary>
        /// These are fixed, settable fields in this stub; in Unity, Screen.width and Screen.height
        /// are read-only properties of the actual display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
