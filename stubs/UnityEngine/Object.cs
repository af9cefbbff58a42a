// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// transforms and scripts, with the called members only. Messages run through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.DestroyAtEndOfFrame(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            foreach (Component c in map.Values.OfType<Component>().ToList())
                RemapFields(c, map);
            Engine.Refresh(copy);
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            // Every copy keeps its source's name unchanged. Unity appends "(Clone)" to the name of
            // the instantiated root.
            var copy = new GameObject(source.name, false);
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // Every field is copied as it stands, private and non-serialized ones included.
                // Reference fields other than Object arrays still point at the original's
                // instances. Unity copies only serialized fields and gives the copy its own
                // serialized lists and arrays.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.destroyed = false;
                var script = clone as MonoBehaviour;
                if (script != null) { script.awoken = false; script.started = false; }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParentQuietly(copy.transform);
            return copy;
        }

        private static void RemapFields(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    object mapped;
                    if (value != null && !(value is Array) && map.TryGetValue(value, out mapped))
                        f.SetValue(c, mapped);
                    var array = value as Object[];
                    if (array != null)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = (Object)mapped;
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(Component).IsAssignableFrom(typeof(T)))
                return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
            return Engine.assets.Where(a => a).OfType<T>().ToArray();
        }

        protected void RegisterAsset() { Engine.assets.Add(this); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool wasActive;
        private readonly Transform transformValue;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool atRoot)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.gameObject = this;
            components.Add(transformValue);
            Engine.roots.Add(this);
            if (atRoot) Engine.Refresh(this);
        }

        public Transform transform { get { return transformValue; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transformValue.parentValue == null || transformValue.parentValue.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (wasActive) Engine.Enable(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive objects of the tree are searched too, both here and through
        /// GetComponentInChildren. Unity's calls without includeInactive skip components on
        /// inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component { return Engine.Tree(this).SelectMany(g => g.components).OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is ignored silently here. Unity's SendMessage requires a
            // receiver by default and logs an error in that case.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(script, methodName, value);
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (GameObject g in Engine.Tree(this).Where(g => g.activeInHierarchy).ToList())
                g.SendMessage(methodName, null);
        }

        /// <summary>A name, or a "/a/b/c" path from a root; active objects only.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Engine.roots.ToList())
                {
                    if (root.transform.parentValue != null || root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = root.transform;
                    for (int i = 1; t != null && i < parts.Length; i++)
                        t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                    if (t != null) return t.gameObject;
                }
                return null;
            }
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends neither OnEnable nor OnDisable. Unity's
        /// enabled property sends them for a script on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentValue; }
            // Only the parent changes, so the local position, rotation and scale are kept and the
            // world position moves. Unity's parent setter keeps the world position, rotation and
            // scale instead.
            set { SetParentQuietly(value); Engine.Refresh(gameObject); }
        }

        internal void SetParentQuietly(Transform value)
        {
            if (parentValue != null) parentValue.children.Remove(this); else Engine.roots.Remove(gameObject);
            parentValue = value;
            if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition); }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
                Vector3 s = parentValue.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        /// <summary>Moves in world space or in the object's own, rotated space.</summary>
        public void Translate(Vector3 translation, Space relativeTo) { position = position + (relativeTo == Space.World ? translation : rotation * translation); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
