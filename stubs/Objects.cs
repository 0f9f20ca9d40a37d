// Stand-in for the Unity engine: objects, components, behaviours and transforms, with Unity's
// null rules, deferred Destroy and deep-copying Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Carried out at the end of the frame in which t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject is queued; any other Object, such as a component, is ignored here.
            // Unity instead removes a destroyed component from its object.
            if (obj is GameObject go) Engine.destroys.Add((go, t));
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Copy(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, null, position, rotation);

        internal virtual Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Copies the object's whole hierarchy; every reference into it is pointed at the copy, and the
        /// copy is awoken at once.
        /// </summary>
        static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var copy in map.Values.OfType<Component>())
                for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(copy) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(copy, mapped);
            root.transform.SetParent(parent);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            Engine.Awaken(map.Values.OfType<GameObject>());
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, null) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            foreach (var component in source.components)
            {
                var copy = (Component)component.Clone();
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.Attach(copy);
                map[component] = copy;
            }
            foreach (var child in Engine.ChildrenOf(source)) CopyTree(child, map);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject") : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Engine.objects.Add(this);
            if (transform != null) Attach(transform);
        }

        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        public bool activeInHierarchy => !destroyed && !root.prefab && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;
        public void SetActive(bool value) => activeSelf = value;

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t) transform = t;
        }

        public Component AddComponent(Type componentType)
        {
            // Awake is not called here. Engine sends it at the start of the next frame, unlike
            // Unity, which calls Awake inside AddComponent when the object is active.
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, whereas Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { behaviour = this, method = methodName, left = time });

        /// <summary>Runs the routine to its first yield now; each later step comes once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // The value a step yields is ignored, and the next step always comes in the next
            // frame. In Unity, a yielded instruction such as WaitForSeconds sets how long the
            // routine waits.
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Only the world position is kept; localRotation and localScale stay as they were.
            // Unity's parent setter keeps world rotation and scale as well.
            set { var world = position; parentTransform = value; position = world; }
        }

        internal void SetParent(Transform value) => parentTransform = value;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? p : parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }
}
