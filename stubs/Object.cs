/*
 * Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
 * MonoBehaviour, Transform, RectTransform), written from the game scripts' calls. Every
 * GameObject's transform is a RectTransform. Destroy takes effect at the end of the frame, and a
 * destroyed object compares equal to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the short type name, as in "Cube (GameObject)", unlike Unity, which gives the
        /// namespaced name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent);
            Engine.AwakeTree(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, null);
            Transform t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The clone's constructor and field initialisers never run here, so a field marked
                // NonSerialized stays at its type's default after CopyFields. Unity runs the
                // initialisers before copying serialized data.
                var clone = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
                clone.gameObject = go;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Engine.Fields(from.GetType()))
                if (!f.IsNotSerialized)
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object", true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            if (inScene) Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Engine.FillSerializedLists(c);
            components.Add(c);
            if (activeInHierarchy) Engine.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component[] GetComponents() { return components.ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return activeInHierarchy ? Engine.Tree(this, true).SelectMany(go => go.components.OfType<T>()).ToArray() : new T[0];
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>The first active object in the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only, so a path such as "a/b" finds nothing unless an object
            // is named exactly that, unlike Unity, which follows it as a path.
            return Engine.AllActive().FirstOrDefault(go => go.name == name);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        [NonSerialized] internal bool awoken, started;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { at = Engine.time + time, owner = this, method = methodName });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var pending = new Engine.Pending { at = Engine.time, owner = this, routine = routine };
            Engine.Step(pending);
            return new Coroutine();
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // World position is the sum of local positions up the chain, ignoring parents'
            // rotation and scale, unlike Unity. For example, a child at (1, 0, 0) under a parent
            // at (2, 0, 0) with scale 3 gives (3, 0, 0).
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// localPosition is left unchanged, so reparenting moves the object in world space, unlike
        /// Unity's one-argument SetParent, which keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
        }

        /// <summary>Finds a descendant by a path such as "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            int slash = path.IndexOf('/');
            string head = slash < 0 ? path : path.Substring(0, slash);
            foreach (Transform child in children)
            {
                if (child.name != head) continue;
                Transform found = slash < 0 ? child : child.Find(path.Substring(slash + 1));
                if (found != null) return found;
            }
            return null;
        }
    }

    public struct Rect
    {
        public float width, height;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            // This is just localPosition here, with no anchors or pivot, unlike Unity, where it is
            // measured from the anchors.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Always taken straight from sizeDelta, unlike Unity, where the anchors' span is added.
        /// </summary>
        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }

        /// <summary>Whether a point lies in the box of sizeDelta around this transform's position.</summary>
        public bool Contains(Vector2 point) { return Contains(position, sizeDelta, point); }

        /// <summary>Whether a point lies in a box of this size centred on centre.</summary>
        internal static bool Contains(Vector3 centre, Vector2 size, Vector2 point)
        {
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }
}
