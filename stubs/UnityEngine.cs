// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that the
// game's scripts and the example call. Nothing is drawn, played or simulated; see StandIn.Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string other) => tag == other;
        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);
        /// <summary>
        /// A name is compared whole here, while Unity also reads a name containing slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Attach(component);
            return component;
        }
        internal void Attach(Component component)
        {
            components.Add(component);
            if (component is Behaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<GameObject> SelfAndChildren() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.SelfAndChildren()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Components on inactive children count here, unlike Unity, whose
        /// GetComponentsInChildren&lt;T&gt;() skips inactive GameObjects by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => gameObject.SelfAndChildren().SelectMany(g => g.components.OfType<T>()).ToArray();
        public bool CompareTag(string other) => gameObject.tag == other;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // There is no scale: the world position is only the parent position plus the rotated
            // local position, whereas Unity also applies the parents' localScale.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this);
        public static void print(object message) => Debug.Log(message);
    }

    // Every collider is a sphere of radius 0.5 about its transform's position.
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        /// <summary>
        /// The force goes straight into velocity at once, with no mass or time step, unlike Unity's
        /// default ForceMode.Force, which the physics step applies over time and divides by mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity = velocity + force;
    }

    // Plain parameter state; a trigger reads as a bool that stays set.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    // Stands in for the speaker: each sound is a line on the console.
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// volumeScale is ignored here, while Unity scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Engine.Print("sound: " + clip.name);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float aspect;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static AsyncOperation LoadLevelAsync(int index) => Engine.LoadScene(index);
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
        /// <summary>
        /// Draws nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { Alpha1, Alpha2 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.IsDown(key.ToString());
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest enabled collider on an active object that the ray meets; one that the ray
        // starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            // The default layerMask of -1 lets every layer through, unlike Unity, whose default
            // skips the Ignore Raycast layer.
            hitInfo = default;
            Vector3 ray = direction.normalized;
            float nearest = maxDistance;
            foreach (GameObject g in Engine.objects)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0 || !g.components.OfType<Collider>().Any(c => c.enabled))
                {
                    continue;
                }
                Vector3 toCentre = g.transform.position - origin;
                float along = Vector3.Dot(toCentre, ray);
                float apart = toCentre.sqrMagnitude - along * along;
                if (toCentre.magnitude < 0.5f || apart > 0.25f)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(0.25f - apart);
                if (distance >= 0f && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = g.transform;
                }
            }
            return hitInfo.transform is not null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
