// Stand-in for UnityEngine.GameObject (Unity is not rebuilt): components, activity, lookups, placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // A blank placeholder for a scene or prefab object (DESIGN.md rules 1-3): lookups make what is missing.
        internal bool placeholder;
        internal bool dontDestroy;
        // A prefab or a copy of one: it can wire nothing in the scene outside itself.
        internal bool prefab;
        private readonly bool _asset;
        private bool _activeSelf = true;
        private string _name;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // An asset (a prefab from Resources) is kept out of the scene: no messages, not found.
        internal GameObject(string name, bool asset)
        {
            _name = name;
            _asset = asset;
            // Every object gets a RectTransform in this stub, so GetComponent<RectTransform>()
            // finds one on any object, while in Unity only UI objects have one.
            transform = new RectTransform();
            Attach(transform);
            if (!asset)
            {
                Engine.Objects.Add(this);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Unity throws when this setter or a tag lookup gets a tag that is not defined in the
        /// project, but this stub accepts any string and its lookups simply find nothing.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool isStatic { get; set; }

        internal bool IsAsset
        {
            get { return _asset; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal override string GetName()
        {
            return _name;
        }

        internal override void SetName(string value)
        {
            _name = value;
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
            {
                ActiveChanged(!was);
            }
        }

        internal void SetActiveQuietly(bool value)
        {
            _activeSelf = value;
        }

        // Awake and OnEnable, or OnDisable, down the hierarchy, after activeInHierarchy changed.
        internal void ActiveChanged(bool active)
        {
            if (active)
            {
                Awaken();
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    b.Deactivated();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.ActiveChanged(false);
                }
            }
        }

        internal void Awaken()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && !c.destroyed)
                {
                    b.Activated();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Awaken();
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && FindComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Placeholders.Fill(c);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.Activated();
            }
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !_asset)
            {
                Engine.Behaviours.Add(b);
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Transform || c.destroyed)
            {
                return;
            }
            if (c is Behaviour b)
            {
                if (activeInHierarchy)
                {
                    b.Deactivated();
                }
                b.Destroyed();
            }
            c.destroyed = true;
            components.Remove(c);
            Engine.Behaviours.Remove(c as MonoBehaviour);
        }

        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                ActiveChanged(false);
            }
            DestroyTree();
            transform.SetParentQuietly(null, false);
        }

        private void DestroyTree()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    b.Destroyed();
                }
                c.destroyed = true;
                Engine.Behaviours.Remove(c as MonoBehaviour);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            destroyed = true;
            Engine.Objects.Remove(this);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        // Rule 2: a placeholder gets the component that the scene would have given it.
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            if (found == null && placeholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                return GetComponent<T>();
            }
            return found;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy || _asset)
            {
                Collect(found, includeInactive);
            }
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        /// <summary>
        /// Unity's GetComponentInParent skips inactive objects unless asked to include them, but
        /// this walk checks every ancestor, active or not, passing over only destroyed components.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Like GetComponentInParent above, this collects from inactive ancestors too, where Unity
        /// leaves them out by default.
        /// </summary>
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                found.AddRange(t.gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= b.Message(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // An active object by name or by a path of names.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.activeInHierarchy && go.transform.PathEndsWith(name.TrimStart('/'), name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
