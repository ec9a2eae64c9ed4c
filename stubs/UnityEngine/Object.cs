// Stands in for Unity's objects, game objects and components: not Unity, only what the game's scripts call.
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

        public string name { get; set; }

        public static implicit operator bool(Object target) => target is not null && !target.destroyed;

        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = source.Clone(copies);
            foreach (var made in copies.Values)
            {
                for (var type = made.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(made) is Object part && copies.TryGetValue(part, out var partCopy))
                        {
                            field.SetValue(made, partCopy);
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copies[original];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public static GameObject CreatePrefab(string name) => new GameObject(name) { isPrefab = true };

        public Transform transform => GetComponent<Transform>();

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => transform.parent ? transform.parent.gameObject.inScene : !isPrefab;

        /// <summary>
        /// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.inScene && o.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            return transform.Cast<Transform>().SelectMany(child => child.gameObject.Hierarchy()).Prepend(this);
        }

        internal GameObject Clone(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.isPrefab = false;
            copy.components = components.Select(c => c.Copy()).ToList();
            copies[this] = copy;
            for (int i = 0; i < components.Count; i++)
            {
                copies[components[i]] = copy.components[i];
            }
            var children = transform.Cast<Transform>().ToList();
            Engine.objects.Add(copy);
            children.ForEach(child => child.gameObject.Clone(copies));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent { get; internal set; }

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void SetParent(Transform parent)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            this.parent = parent;
            position = worldPosition;
            rotation = worldRotation;
        }

        public IEnumerator GetEnumerator()
        {
            return Engine.objects.Where(o => o.transform.parent == this).Select(o => o.transform).ToList().GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
