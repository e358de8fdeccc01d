// Stand-in for the engine: the scene objects, components and script base class, with only the
// members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Host.Instantiate(original, parent, original.transform.position);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, null, position);
        }

        /// <summary>
        /// Destroy only detaches a GameObject at once, and passing a component fails the cast.
        /// Unity also destroys components and removes objects after the current update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).transform.Detach();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            Host.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Active itself and under active parents, in the scene: prefabs and destroyed objects are not.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = this.transform.parent;
                return this.activeSelf && (parent == null ? Host.roots.Contains(this) : parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            this.activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Awake is not called here; Unity's AddComponent calls it at once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Host.Active(Host.roots).FirstOrDefault(found => found.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        internal Component Clone(GameObject owner)
        {
            Component clone = (Component)this.MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public int childCount => this.children.Count;

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        public void SetParent(Transform parent)
        {
            this.Detach();
            this.parent = parent;
            if (parent == null)
            {
                Host.roots.Add(this.gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }

        internal void Detach()
        {
            if (this.parent == null)
            {
                Host.roots.Remove(this.gameObject);
            }
            else
            {
                this.parent.children.Remove(this);
            }
            this.parent = null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.Task task = new Host.Task { owner = this, routine = routine, due = Host.time };
            Host.tasks.Add(task);
            Host.Resume(task);
            return new Coroutine();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.tasks.Add(new Host.Task { owner = this, method = methodName, due = Host.time + (decimal)time, rate = (decimal)repeatRate });
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
