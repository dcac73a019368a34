// Stand-in for UnityEngine.Object (Unity is not rebuilt): names, destroy, instantiate, lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private int _id = System.Threading.Interlocked.Increment(ref _nextId);
        private string _name;
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        public HideFlags hideFlags { get; set; }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        public int GetInstanceID()
        {
            return _id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        // Destroyed at the end of the frame (or after t seconds).
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.Doomed.Add(new KeyValuePair<Object, float>(obj, Engine.TimeNow + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.Destroy();
            }
            else if (obj is Component c)
            {
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original, null, false);
            Transform t = copy as Transform ?? (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        // Copies a GameObject's hierarchy (references inside it point at the copies), or any other object.
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Objects that are neither GameObjects nor components are copied with
                // MemberwiseClone, so reference fields such as lists or arrays stay shared with
                // the original. Unity instead copies the object's serialized data, which gives the
                // clone its own collections.
                Object clone = original.ShallowCopy();
                clone.name = original.name + "(Clone)";
                return clone;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, parent, worldPositionStays, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is MonoBehaviour b && !(pair.Key is Transform))
                {
                    Placeholders.Remap(b, map);
                }
            }
            copy.Awaken();
            return original is GameObject ? copy : map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, bool worldPositionStays, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.placeholder = source.placeholder;
            copy.prefab = source.prefab || source.IsAsset;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            if (parent != null)
            {
                copy.transform.SetParentQuietly(parent, worldPositionStays);
            }
            foreach (Component c in source.components.ToArray())
            {
                if (!(c is Transform))
                {
                    map[c] = copy.Attach(c.CloneFor(copy));
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                Clone(child.gameObject, copy.transform, false, map);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>
        /// Only active GameObjects in Engine.Objects and their components are searched, so a type
        /// such as ScriptableObject is never found here, while Unity also returns loaded objects of
        /// that kind.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go))
                    {
                        found.Add(go);
                    }
                    found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
                }
            }
            return found.ToArray();
        }

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy._id = System.Threading.Interlocked.Increment(ref _nextId);
            copy.destroyed = false;
            return copy;
        }
    }
}
