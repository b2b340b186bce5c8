// Stands in for the Unity engine: objects, components, transforms and behaviours. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject is queued for destruction; for a component or any other Object the
            // call does nothing, unlike Unity, which removes the component from its object.
            if (obj is GameObject go)
            {
                Host.destroys.Add((go, Host.clock + t));
            }
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            GameObject copy = CopyTree(original, null, map, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in copies)
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value != null && map.TryGetValue(value, out object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        else if (value is Object[] array)
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                if (array[i] is not null && map.TryGetValue(array[i], out object m)) remapped[i] = (Object)m;
                            }
                            f.SetValue(c, remapped);
                        }
                    }
                }
            }
            copies.ForEach(Host.Awake);
            return copy;
        }

        static GameObject CopyTree(GameObject o, Transform parent, Dictionary<object, object> map, List<Component> copies)
        {
            var c = new GameObject(o.name) { layer = o.layer, activeSelf = o.activeSelf };
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localRotation = o.transform.localRotation;
            c.transform.localScale = o.transform.localScale;
            if (parent != null)
            {
                c.transform.parent_ = parent;
                parent.children.Add(c.transform);
            }
            foreach (Component comp in o.components)
            {
                if (comp is Transform) continue;
                Component clone = comp.Clone(c);
                c.components.Add(clone);
                map[comp] = clone;
                copies.Add(clone);
            }
            foreach (Transform child in o.transform.children)
            {
                CopyTree(child.gameObject, c.transform, map, copies);
            }
            return c;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.scene.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes, with no OnEnable or OnDisable as Unity sends; a component first
        /// activated this way gets Awake and Start in the next Host.Frame.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake is not called here, unlike Unity, which calls it at once on an active object; it
        /// waits for the next Host.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                if (transform.children[i].gameObject.activeSelf) found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (destroyed) return;
                // A message no component handles is dropped silently; Unity's SendMessage with
                // these arguments logs an error for a missing receiver.
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(c, new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component Clone(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent_;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // A parent's localScale plays no part here, unlike Unity, where a scaled parent scales
            // its children's offsets.
            get => parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition;
            set => localPosition = parent_ == null ? value : parent_.rotation.Inverse() * (value - parent_.position);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation : parent_.rotation * localRotation;
            set => localRotation = parent_ == null ? value : parent_.rotation.Inverse() * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => parent_;
            set => SetParent(value);
        }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.AngleAxis(z, Vector3.forward) * Quaternion.AngleAxis(x, Vector3.right) * Quaternion.AngleAxis(y, Vector3.up);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.Run(new Host.Coroutine { owner = this, routine = routine });

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == (object)this);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
