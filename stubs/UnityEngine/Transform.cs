// Stand-in for the Unity engine's Transform (outside code): the object hierarchy and positions through the parents
// (translation and scale; there is no rotation here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return _parent; }
            // Unlike Unity, whose parent setter keeps the world position, this stub keeps
            // localPosition, so the world position moves with the new parent.
            set
            {
                bool was = gameObject.activeInHierarchy;
                SetParentQuietly(value);
                if (!was && gameObject.activeInHierarchy)
                    gameObject.WakeTree();
            }
        }

        internal void SetParentQuietly(Transform value)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            else
                Player.roots.Remove(gameObject);
            _parent = value;
            if (value != null)
                value.children.Add(this);
            else if (!gameObject.isTemplate)
                Player.roots.Add(gameObject);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// lossyScale is private in this stub, while Unity's is public.
        /// </summary>
        Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                if (_parent == null)
                    return s;
                Vector3 p = _parent.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (_parent == null)
                    return localPosition;
                Vector3 o = _parent.position, s = _parent.lossyScale, l = localPosition;
                return new Vector3(o.x + l.x * s.x, o.y + l.y * s.y, o.z + l.z * s.z);
            }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 o = this.position, s = lossyScale;
            return new Vector3(Div(position.x - o.x, s.x), Div(position.y - o.y, s.y), Div(position.z - o.z, s.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
