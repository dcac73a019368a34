// Stand-in for UnityEngine.Component and Behaviour (Unity is not rebuilt).
using System;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal override string GetName()
        {
            return gameObject?.name;
        }

        internal override void SetName(string value)
        {
            gameObject.name = value;
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>()
        {
            return gameObject.GetComponentsInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        // The copy that Instantiate puts on the copied object: the stand-in's own events and lists start empty.
        internal virtual Component CloneFor(GameObject target)
        {
            var copy = (Component)ShallowCopy();
            copy.gameObject = target;
            // Unity's Instantiate gives the clone its own copies of serialized lists and
            // serializable objects, with their contents. This loop reaches only fields declared in
            // classes of this stub's own assembly and skips those of game scripts. For each of
            // those fields that holds a non-null class value (not a string, Object or delegate)
            // whose type has a parameterless constructor, it puts in a new empty instance.
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t.Assembly != typeof(Component).Assembly)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && f.GetValue(this) != null && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(copy, Activator.CreateInstance(ft));
                    }
                }
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                {
                    return;
                }
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Message(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        // The object became active in the hierarchy (or the component was added to an active object).
        internal void Activated()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (_enabled && !destroyed && gameObject.activeInHierarchy)
            {
                Message("OnEnable");
            }
        }

        internal virtual void Deactivated()
        {
            if (awoken && _enabled)
            {
                Message("OnDisable");
            }
        }

        internal virtual void Destroyed()
        {
            if (awoken)
            {
                Message("OnDestroy");
            }
        }

        internal override Component CloneFor(GameObject target)
        {
            var copy = (Behaviour)base.CloneFor(target);
            copy.awoken = false;
            return copy;
        }

        // Calls the message method that the most derived class declares; false when none does.
        internal bool Message(string method, object arg = null)
        {
            MethodInfo m = Messages.Find(GetType(), method, arg != null);
            if (m == null)
            {
                return false;
            }
            Engine.Guard(() =>
            {
                object result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is System.Collections.IEnumerator routine && this is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            });
            return true;
        }
    }
}
