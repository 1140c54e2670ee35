// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Transform, RectTransform, MonoBehaviour). The scene is not written: Transform.Find makes any node
// of the path that is missing, and GetComponent attaches a missing component, as the scene would
// hold every node and component that the code names.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>For the host: disables the object, runs OnDestroy and forgets it.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            go.Visit(mb => mb.Destroyed(), false);
            if (go.transform.parent == null)
            {
                GameObject.roots.Remove(go);
            }
            else
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.parent = parent;
            if (parent == null)
            {
                roots.Add(this);
            }
            else
            {
                parent.children.Add(transform);
            }
        }

        /// <summary>An active root object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return roots.Find(go => go.activeSelf && go.name == name);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (!parentActive)
            {
                return;
            }
            if (value)
            {
                Visit(mb => mb.Enable(), true);
            }
            else
            {
                Visit(mb => mb.Disable(), false);
            }
        }

        /// <summary>
        /// Runs the action on each script of this node, then of its children, parents first;
        /// activeOnly skips what is hidden when it is reached, as a script may hide a node meanwhile.
        /// </summary>
        internal void Visit(Action<MonoBehaviour> action, bool activeOnly)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && (!activeOnly || activeInHierarchy))
                {
                    action(mb);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (!activeOnly || child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Visit(action, activeOnly);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Enable();
            }
            return c;
        }

        /// <summary>The attached T, or a new one attached.</summary>
        public T GetComponent<T>() where T : Component
        {
            return TryGetComponent(out T c) ? c : AddComponent<T>();
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = (T)components.Find(c => c is T);
            return component != null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                Engine.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>The child at "a/b/c"; a missing node of the path is made, active.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.Find(c => c.gameObject.name == part);
                t = next ?? new GameObject(part, t).transform;
            }
            return t;
        }
    }

    public class RectTransform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// A script. Its own Awake, OnEnable, Start, Update, OnDisable and OnDestroy (private too) are
    /// found by name and run as the engine runs them.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private bool awoken;
        private bool enabledCalled;
        private bool started;

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (!enabledCalled && gameObject.activeInHierarchy)
            {
                enabledCalled = true;
                Engine.Call(this, "OnEnable");
            }
        }

        internal void Disable()
        {
            if (enabledCalled)
            {
                enabledCalled = false;
                Engine.StopCoroutines(this);
                Engine.Call(this, "OnDisable");
            }
        }

        internal void Destroyed()
        {
            if (awoken)
            {
                Engine.Call(this, "OnDestroy");
            }
        }

        internal void Tick()
        {
            if (!started)
            {
                started = true;
                Engine.Call(this, "Start");
            }
            Engine.Call(this, "Update");
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(routine);
        }
    }
}
