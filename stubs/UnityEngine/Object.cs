// Stand-in for the Unity engine: objects, components and the scene hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool dead => destroyed;

        // a destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original)
        {
            GameObject copy = Clone((GameObject)original);
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy);
            return copy;
        }

        static GameObject Clone(GameObject original)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.components = original.components.Select(c =>
            {
                var component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                return component;
            }).ToList();
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = null;
            foreach (Transform child in original.transform)
            {
                Transform childCopy = Clone(child.gameObject).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Unity destroys the object only after the current update loop; here it compares equal
            // to null at once.
            obj.destroyed = true;
            if (obj is GameObject gameObject) gameObject.transform.Detach();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal override bool dead => destroyed || transform.parent is not null && transform.parent.gameObject.dead;

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable message is sent; only the flag changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity sends Awake to a component added to an active object at once; this stub never
            // does.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool dead => destroyed || gameObject.dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => System.Console.WriteLine(message);
    }

    // positions are kept relative to the parent; no rotation or scale
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Detach();
            parentTransform = newParent;
            if (newParent is null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            position = world;
        }

        internal void Detach()
        {
            if (parentTransform is null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
