// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named object in the scene with a Transform and components. A prefab (CreatePrefab) is held
    /// out of the scene: it is not found, not run, and its children belong to it.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_live;        // in the scene and active in hierarchy; lifecycle follows it
        internal bool m_prefabRoot;
        internal bool m_building;    // being built by Instantiate

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Array.Empty<Type>()) { }

        public GameObject(string name, params Type[] components)
        {
            Init(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            RefreshLive();
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        GameObject(string name, Type transformType, bool unused) => Init(name, transformType);

        void Init(string name, Type transformType)
        {
            this.name = name;
            m_transform = (Transform)Activator.CreateInstance(transformType, true);
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Scene.objects.Add(this);
        }

        /// <summary>A GameObject not yet live (no lifecycle until RefreshLive).</summary>
        internal static GameObject CreateRaw(string name, Type transformType) => new GameObject(name, transformType, false);

        /// <summary>Makes a GameObject held out of the scene, to be copied with Instantiate.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name, typeof(Transform), false);
            go.m_prefabRoot = true;
            return go;
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag that is
        /// not defined in its tag manager is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer here, whereas Unity accepts only layers 0 to 31 and logs
        /// an error for any other value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_transform.m_parent;
                return m_activeSelf && (p is null || p.m_gameObject.activeInHierarchy);
            }
        }

        bool IsHeld
        {
            get
            {
                for (Transform t = m_transform; t is not null; t = t.m_parent)
                {
                    if (t.m_gameObject.m_prefabRoot || t.m_gameObject.m_building) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This is plain string equality, so a tag that is not defined simply gives false in this
        /// stub, whereas Unity reports an error for a tag missing from its tag manager.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            RefreshLive();
        }

        /// <summary>Runs Awake/OnEnable or OnDisable on this subtree where its live state changed.</summary>
        internal void RefreshLive()
        {
            bool live = !m_destroyed && activeInHierarchy && !IsHeld;
            if (live != m_live)
            {
                m_live = live;
                foreach (Component c in m_components.ToArray())
                {
                    if (m_live != live) break;
                    if (!c.m_destroyed) c.OnLiveChanged(live);
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.m_gameObject.RefreshLive();
            }
        }

        /// <summary>This object and every object under it, parents first.</summary>
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject>();
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                list.Add(g);
                for (int i = g.m_transform.m_children.Count - 1; i >= 0; i--)
                {
                    stack.Push(g.m_transform.m_children[i].m_gameObject);
                }
            }
            return list;
        }

        #region Components
        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb) Scene.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && m_transform is not RectTransform)
                    m_transform.ReplaceWith(new RectTransform());
                return m_transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t is not null && GetComponent(t) is null) AddComponent(t);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (m_live) c.OnLiveChanged(true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component is not null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
            {
                if (c is T t) list.Add(t);
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                Collect(child.m_gameObject, includeInactive, list);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = m_transform; t is not null; t = t.m_parent)
            {
                if (includeInactive || t.m_gameObject.activeInHierarchy)
                {
                    T found = t.m_gameObject.GetComponent<T>();
                    if (found is not null) return found;
                }
            }
            return default;
        }
        #endregion

        #region Messages
        /// <summary>Calls the named method (public or private) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);

        /// <summary>
        /// A method name that no behaviour defines does nothing in this stub, whereas Unity's
        /// SendMessage logs an error by default when nothing receives the message.
        /// </summary>
        void Send(string methodName, object value, bool hasValue)
        {
            if (!m_live) return;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed) Messages.Send(mb, methodName, value, hasValue);
            }
        }
        #endregion

        #region Find
        /// <summary>An active object by name; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name is null) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            if (slash < 0)
            {
                foreach (GameObject go in Scene.objects)
                {
                    if (go.m_live && go.name == path) return go;
                }
                return null;
            }
            string first = path.Substring(0, slash);
            foreach (GameObject go in Scene.objects)
            {
                if (go.m_live && go.m_transform.m_parent is null && go.name == first)
                {
                    Transform t = go.m_transform.Find(path.Substring(slash + 1));
                    if (t is not null && t.m_gameObject.m_live) return t.m_gameObject;
                }
            }
            return null;
        }

        #endregion
    }
}
