// Stand-in for Unity's object model: Object with Unity's null rules, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, Instantiate, Destroy and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object equals null and is false, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, null, null);
        // In world space the clone keeps the original's world position and rotation under its parent;
        // else these stand relative to the parent.
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            Transform t = (original as GameObject ?? ((Component)(object)original).gameObject).transform;
            return instantiateInWorldSpace ? Instantiate(original, parent, t.position, t.rotation) : Instantiate(original, parent, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null, position, rotation);

        static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(map);
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Cloning.Remap(c, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position ?? source.transform.localPosition;
            clone.transform.localRotation = rotation ?? source.transform.localRotation;
            if (parent) clone.transform.SetParent(parent, position.HasValue);
            else Engine.roots.Add(clone);
            Engine.Wake(clone);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.pendingDestroy.Add(obj);
        }
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllActive())
                foreach (Component c in go.components)
                    if (c is T t) return t;
            return null;
        }
    }

    // Copies a component's fields for Instantiate: references inside the copied hierarchy point at
    // the copy, arrays are copied, and assets stay shared.
    static class Cloning
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] FieldsOf(Type t)
        {
            if (fields.TryGetValue(t, out var list)) return list;
            var all = new List<FieldInfo>();
            for (Type k = t; k != typeof(Component); k = k.BaseType)
                all.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsArray));
            return fields[t] = all.ToArray();
        }

        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                else if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                    f.SetValue(c, copy);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, dontDestroy;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
        /// is set, and CompareTag or FindWithTag with such a tag reports an error.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var clone = (GameObject)ShallowCopy();
            clone.components = new List<Component>();
            clone.dontDestroy = false;
            map[this] = clone;
            foreach (Component c in components)
            {
                // Every field is copied here, private and non-serialized ones too, and lists or
                // other reference fields stay shared with the original; Unity copies only
                // serialized fields, deep-copies serializable classes and lists, and gives the
                // rest their initial values.
                var cc = (Component)c.ShallowCopy();
                cc.gameObject = clone;
                cc.ResetState();
                map[c] = cc;
                clone.components.Add(cc);
            }
            clone.transform = (Transform)map[transform];
            clone.transform.parentT = null;
            clone.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                GameObject cg = child.gameObject.CloneTree(map);
                cg.transform.parentT = clone.transform;
                clone.transform.children.Add(cg.transform);
            }
            return clone;
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            else if (was && !activeInHierarchy) Engine.Sleep(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && c) return t;
            return default;
        }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour b) Engine.WakeBehaviour(b);
            return c;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        /// <summary>
        /// A message that no script receives is dropped silently here; Unity's default SendMessage
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && c)
                    Engine.Call(b, methodName, value == null ? null : new[] { value });
        }

        public static GameObject FindWithTag(string tag) => Engine.AllActive().FirstOrDefault(g => g.tag == tag);
        /// <summary>
        /// Only the whole name is matched here; Unity's Find also accepts a path through the
        /// hierarchy, such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => Engine.AllActive().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal virtual void ResetState() { }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
                    Engine.Call(b, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal override void ResetState() { awoken = false; started = false; }

        /// <summary>
        /// A method name that the script lacks is ignored silently here; Unity logs that the method
        /// couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            Engine.After(time, () => { if (this) Engine.Call(this, methodName, null); });
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The parent's scale plays no part here; Unity scales localPosition by the parent's
            // scale before rotating and offsetting it.
            get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentT is null ? Vector3.one : parentT.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentT is null ? Engine.roots.IndexOf(gameObject) : parentT.children.IndexOf(this);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT is null) Engine.roots.Remove(gameObject);
            else parentT.children.Remove(this);
            parentT = newParent;
            if (newParent is null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            // Only world position and rotation are kept here; Unity also changes localScale to
            // keep the world scale.
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (!wasActive && gameObject.activeInHierarchy) Engine.Wake(gameObject);
            else if (wasActive && !gameObject.activeInHierarchy) Engine.Sleep(gameObject);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToList()) child.SetParent(null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
