// Stand-in for the Unity engine's GameObject (outside code): components, active state, the life-cycle calls
// Unity makes (Awake, OnEnable, OnDisable, OnDestroy) and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isTemplate;
        bool _activeSelf = true;

        public GameObject(string name) : this(name, null, true) { }

        internal GameObject(string name, Transform parent, bool active, bool template = false)
        {
            this.name = name;
            _activeSelf = active;
            isTemplate = template || (parent != null && parent.gameObject.isTemplate);
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (parent != null)
                t.SetParentQuietly(parent);
            else if (!isTemplate)
                Player.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || destroyed)
                    return false;
                Transform p = transform.parent;
                return p == null ? !isTemplate : p.gameObject.activeInHierarchy;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = AddComponentQuietly(type);
            if (activeInHierarchy)
                Wake(c);
            return c;
        }

        internal Component AddComponentQuietly(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (activeInHierarchy && c is Behaviour && ((Behaviour)c).enabled)
                Player.Call(c, "OnDisable");
            if (c.awoken)
                Player.Call(c, "OnDestroy");
            components.Remove(c);
            c.destroyed = true;
            Player.StopAll(c);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in Player.roots.ToArray())
            {
                GameObject found = root.FindActive(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        GameObject FindActive(string n)
        {
            if (!activeSelf)
                return null;
            if (name == n)
                return this;
            foreach (Transform child in transform.children)
            {
                GameObject found = child.gameObject.FindActive(n);
                if (found != null)
                    return found;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        internal Component FindComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        internal void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in components)
                if (c is T)
                    list.Add((T)(object)c);
            foreach (Transform child in transform.children)
                child.gameObject.Collect(list, includeInactive);
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy)
                WakeTree();
            else if (was && !activeInHierarchy)
                SleepTree();
        }

        // Runs Awake (the first time) and OnEnable for every component that is now active in the hierarchy.
        internal void WakeTree()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                Wake(c);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.WakeTree();
        }

        void Wake(Component c)
        {
            if (c.destroyed)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                Player.Call(c, "Awake");
            }
            if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed)
                Player.Call(c, "OnEnable");
        }

        void SleepTree()
        {
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.SleepTree();
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour && ((Behaviour)c).enabled && c.awoken)
                    Player.Call(c, "OnDisable");
                Player.StopAll(c);
            }
        }

        internal void DestroyTree()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                SleepTree();
            DestroyQuietly();
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            Player.roots.Remove(this);
        }

        void DestroyQuietly()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyQuietly();
            foreach (Component c in components.ToArray())
            {
                if (c.awoken)
                    Player.Call(c, "OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
        }

        // Calls the named method (with no parameter, or with the argument) on every component of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Player.FindMethod(c.GetType(), methodName);
                if (m == null || c.destroyed)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object result = m.Invoke(c, ps.Length == 0 ? null : new object[] { Player.Convert(value, ps[0].ParameterType) });
                if (result is System.Collections.IEnumerator && c is MonoBehaviour)
                    ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)result);
            }
        }
    }
}
