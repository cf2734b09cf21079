// Stand-in for the Unity engine: objects, components and the built-in components that src/ uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A GameObject goes with its children; a component is removed from its object.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        /// <summary>A live, active copy of the whole object, placed at position.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position);

        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.OnCopied();
            return copy;
        }

        internal virtual void OnCopied() { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isPrefab;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        /// <summary>
        /// A new object's name starts empty here, unlike Unity, where new GameObject() is named
        /// "New Game Object".
        /// </summary>
        public GameObject() : this(true) { }

        internal GameObject(bool register)
        {
            transform = new Transform { go = this };
            components.Add(transform);
            if (register) Engine.Register(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Activated(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            // Children are searched here whether active or not, unlike Unity, whose
            // GetComponentInChildren<T>() without includeInactive skips inactive objects.
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Live, active objects with the tag, in the order they were made.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    /// <summary>Position is world space; a child keeps its offset from its parent.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// up and right are fixed to the world axes here and ignore any rotation, unlike Unity,
        /// where they turn with the transform.
        /// </summary>
        public Vector3 up => new Vector3(0, 1, 0);
        public Vector3 right => new Vector3(1, 0, 0);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void OnCopied() { awoken = false; started = false; }

        /// <summary>Runs at once up to the first yield.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Orthographic: the camera's x, y at the screen's centre, orthographicSize half the screen's height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy) return go.GetComponent<Camera>();
                return null;
            }
        }

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / PixelsPerUnit, c.y + (s.y - Screen.height / 2f) / PixelsPerUnit, c.z + s.z);
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// width and height are ignored here, unlike Unity, which makes a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>The size is the rect's size over pixelsPerUnit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material own;

        public Material material => own ??= new Material();

        internal override void OnCopied() { own = null; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    /// <summary>The state playing is what it last played.</summary>
    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Rect pixelInset;
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>The sound device: each sound heard is written as a line "sound NAME".</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double playedAt;

        internal override void OnCopied() { playing = false; }

        public bool isPlaying => playing && (loop || clip == null || Time.now - playedAt < clip.length);

        public void Play()
        {
            playing = true;
            playedAt = Time.now;
            Engine.Hear(clip);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip oneShot) => Engine.Hear(oneShot);

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (volumeScale > 0) Engine.Hear(oneShot);
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>While it is 0 nothing is heard.</summary>
        public static float volume = 1;
    }

    public class Collider2D : Behaviour { }

    /// <summary>An axis-aligned box of size, centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest box hit; a box holding the origin is hit at distance 0; among equal
        /// distances the smallest z wins.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~0)
            => new RaycastHit2D { collider = Engine.Raycast(origin, direction, distance, layerMask) };
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour { }

    /// <summary>A press reaches it only while it is interactable.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Taken at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
    }
}
