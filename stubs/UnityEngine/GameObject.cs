// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform and Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.Root.gameObject.dontDestroy = true;
            }
        }

        // Frees an asset's native memory (a texture's pixels); the blank art here holds none.
        public static void Destroy(Object obj)
        {
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        internal bool kept => transform.Root.gameObject.dontDestroy;
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value; // already off in OnDisable, as in Unity: a script that switches its parent off there ends
            if (!value && was)
            {
                Sleep();
            }
            if (value && activeInHierarchy)
            {
                Wake();
            }
        }

        // Awake and OnEnable for this object and its active children, as they become active (at load: those not yet awoken).
        internal void Wake(bool load = false)
        {
            if (Engine.loading || !activeInHierarchy)
            {
                return;
            }
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => !load || !b.awoken).ToList())
            {
                b.Wake();
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Wake(load);
            }
        }

        void Sleep()
        {
            foreach (var child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Sleep();
                }
            }
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken && b.enabled)
                {
                    Engine.Send(b, "OnDisable");
                }
                b.StopAllCoroutines();
                b.CancelInvoke();
            }
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (!Engine.loading)
                {
                    SceneFill.Fill(b);
                    if (activeInHierarchy)
                    {
                        b.Wake();
                    }
                }
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // A component the scene lacks is added blank, standing in for the missing prefab's.
        public T GetComponent<T>()
        {
            var found = components.OfType<T>().FirstOrDefault();
            if (found == null && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                found = (T)(object)AddComponent(typeof(T));
            }
            return found;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(components.OfType<T>());
            foreach (var child in transform.children)
            {
                child.gameObject.Collect(list, includeInactive);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
                {
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public int childCount => children.Count;

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Keeps localPosition, so the world position changes; Unity's parent setter keeps
                // the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Uses only the parents' positions and scales; rotation is not modelled, whereas Unity
            // applies it.
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale); }
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        // Children the scene lacks are added blank, standing in for the missing hierarchy.
        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child.
            while (children.Count <= index)
            {
                new GameObject(children.Count.ToString()).transform.parent = this;
            }
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
            }
        }

        /// <summary>
        /// Does nothing, since no rotation is kept.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
        }
    }
}
