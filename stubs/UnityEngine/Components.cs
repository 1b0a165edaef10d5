// Stand-in for the Unity engine's built-in components and services that hold state: Transform,
// the 2D physics parts (no contact detection: whoever reports a contact sends OnTriggerEnter2D or
// OnCollisionEnter2D through SendMessage), Animator, Animation, renderers, audio (each play is a
// log line), Debug, PlayerPrefs (kept in a file) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Scale(Inverse(parentTransform.lossyScale), Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position)); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) { position = world; rotation = worldRotation; }
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// A plain Collider2D counts as a single point at its transform's position. Unity instead
        /// tests each collider by its own shape.
        /// </summary>
        internal virtual bool Reaches(Vector2 point, float radius) { return Vector3.Distance(transform.position, point) <= radius; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// This ignores rotation and offset, which Unity's box collider honours. A 1 by 1 box at
        /// scale 2 has half-size 1, so it reaches points up to 1 + radius from its centre along x.
        /// </summary>
        internal override bool Reaches(Vector2 point, float radius)
        {
            Vector2 half = Vector3.Scale(size, transform.localScale) / 2;
            Vector3 centre = transform.position;
            float dx = Math.Max(Math.Abs(point.x - centre.x) - Math.Abs(half.x), 0);
            float dy = Math.Max(Math.Abs(point.y - centre.y) - Math.Abs(half.y), 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>An active, enabled collider on a layer of the mask within radius of the point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.objects.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                .SelectMany(go => go.GetComponents<Collider2D>()).FirstOrDefault(c => c.enabled && c.Reaches(point, radius));
        }
    }

    public static class LayerMask
    {
        static Dictionary<string, int> layers;

        /// <summary>The project's layer list, held in ProjectSettings/TagManager.txt.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new Dictionary<string, int>();
                using (StreamReader reader = new StreamReader(typeof(LayerMask).Assembly.GetManifestResourceStream("TagManager.txt")))
                    for (string line; (line = reader.ReadLine()) != null;)
                        if (line.Trim().Length > 0) layers[line.Substring(line.IndexOf(' ') + 1).Trim()] = int.Parse(line.Substring(0, line.IndexOf(' ')));
            }
            return layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        /// <summary>
        /// This changes velocity at once by force / mass * fixedDeltaTime. Unity instead adds the
        /// force to the body in its next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Animator : Behaviour
    {
        public string currentState;
        public readonly List<string> triggers = new List<string>();

        /// <summary>
        /// Only the state name is recorded, and layer and normalizedTime are ignored. Unity plays
        /// the state from that normalized time.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { currentState = stateName; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play(string animation) { playing = animation; return true; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound: " + clip.name); }
    }

    public class ParticleSystem : Component { }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing, while Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Saved values, in the file that PlayerPrefs.path names (PLAYERPREFS_PATH sets it).</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;

        public static string path
        {
            get { return file ?? (file = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")); }
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
            return values;
        }

        static void Save()
        {
            File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : "f") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values().TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        /// <summary>
        /// The file is rewritten on every set. Unity writes values to disk on PlayerPrefs.Save or
        /// when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values()[key] = value; Save(); }
        public static void DeleteAll() { Values().Clear(); Save(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped, while Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
