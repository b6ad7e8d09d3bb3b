// Stand-in for the Unity engine's Object (outside code): names, instantiation, destruction, and Unity's
// "a destroyed object equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        // Clones a GameObject (or the object of a component) with its children; references inside the copy
        // point at the copy. The clone is live: Awake and OnEnable run once it is built.
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.WakeTree();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, parent, source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? copy.transform : copy.AddComponentQuietly(c.GetType());
                if (c is Behaviour)
                    ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                map[c] = cc;
            }
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform)
                return;
            foreach (FieldInfo f in Resources.Serialized(from.GetType(), true))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
                return map.ContainsKey(o) ? map[o] : o;
            if (value is Array)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(src.GetType().GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(Remap(src.GetValue(i), map), i);
                return dst;
            }
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().FullName.StartsWith("System."))
            {
                // A serializable plain class is copied by value, its references pointing into the copy.
                object copy = Activator.CreateInstance(value.GetType(), true);
                for (Type t = value.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList dst = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    dst.Add(Remap(item, map));
                return dst;
            }
            return value;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject)
                ((GameObject)obj).DestroyTree();
            else if (obj is Component)
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }
    }
}
