// Stand-in for the game engine's object model (UnityEngine): objects, components and the
// behaviour messages, with only the members that src/ and the start use.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied in this stub, and a component throws an invalid
            // cast, unlike Unity, which clones the component's whole object and returns the copied
            // component.
            var copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            SceneManager.roots.Add(copy);
            if (copy.activeSelf) copy.Wake();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose GetComponentsInChildren without
        /// an argument skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.Tree().SelectMany(go => go.components.OfType<T>()).ToArray();

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var running = new SceneManager.Routine { body = routine };
            SceneManager.routines.Add(running);
            SceneManager.Step(running);
        }

        public void StopCoroutine(IEnumerator routine) => SceneManager.routines.RemoveAll(r => r.body == routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        // Calls a message such as Awake or Update by name, public or private, as the engine does;
        // an exception is written out and the caller goes on.
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(this, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating sends no OnDisable in this stub, unlike Unity, which calls OnDisable on the
        /// object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !SceneManager.building) Wake();
        }

        // Awake (the first time) and OnEnable for the behaviours of this object and its active children.
        internal void Wake()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
                if (b.enabled) b.Send("OnEnable");
            }
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        // This object and all below it, parents first.
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal GameObject Copy(Transform parent)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            // Only the parent's offset is added, with rotation and scale ignored, unlike Unity,
            // where a parent's rotation and scale also move its children.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (value != null) SceneManager.roots.Remove(gameObject);
            }
        }

        public Transform GetChild(int index) => children[index];
    }
}
