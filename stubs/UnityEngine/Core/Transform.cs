// Stand-in for UnityEngine's Transform (Unity is not available here): parent, sibling order and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's place in a parent and child tree, with its local position, rotation and
    /// scale, and gets world values by walking up the parents; SetParent also updates the engine's
    /// root list and re-runs the active-state handling. Unlike Unity, TransformPoint and
    /// InverseTransformPoint are internal here rather than public. lossyScale is simply the local
    /// scales multiplied axis by axis up the chain, ignoring the parents' rotations that Unity's
    /// world-matrix scale accounts for. Rotate has only the three-angle, self-space overload.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            for (var t = p; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of its own descendant.");
                    return;
                }
            }
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;

            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.RemoveRoot(go);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (!go.m_IsAsset) Engine.AddRoot(go);

            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }

            Engine.ActiveChanged(go, wasActive);
        }

        // "A/B/C": children by name, inactive ones included.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.m_Children)
                {
                    if (c.name == part) { next = c; break; }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsFirstSibling() { MoveSibling(true); }

        public void SetAsLastSibling() { MoveSibling(false); }

        private void MoveSibling(bool first)
        {
            if (m_Parent == null)
            {
                Engine.MoveRoot(gameObject, first);
                return;
            }
            var list = m_Parent.m_Children;
            list.Remove(this);
            if (first) list.Insert(0, this);
            else list.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }

        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;
        internal virtual void SetLocalPosition(Vector3 value) { m_LocalPosition = value; }

        public Vector3 localPosition
        {
            get => GetLocalPosition();
            set => SetLocalPosition(value);
        }

        public Vector3 position
        {
            get => m_Parent == null ? GetLocalPosition() : m_Parent.TransformPoint(GetLocalPosition());
            set => SetLocalPosition(m_Parent == null ? value : m_Parent.InverseTransformPoint(value));
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        // Turns by Euler angles around the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        // From this transform's space to world space.
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = GetLocalPosition() + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? q : m_Parent.TransformPoint(q);
        }

        // From world space to this transform's space.
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(m_LocalRotation) * (q - GetLocalPosition());
            return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // Gives the object a RectTransform in place of its Transform (same parent, children, sibling place and local values).
        internal static RectTransform MakeRect(GameObject go)
        {
            var old = go.m_Transform;
            if (old is RectTransform existing) return existing;
            var r = new RectTransform();
            r.m_GameObject = go;
            r.m_LocalRotation = old.m_LocalRotation;
            r.m_LocalScale = old.m_LocalScale;
            r.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = r;
            r.m_Children.AddRange(old.m_Children);
            foreach (var c in r.m_Children) c.m_Parent = r;
            go.m_Components[go.m_Components.IndexOf(old)] = r;
            go.m_Transform = r;
            r.SetLocalPosition(old.m_LocalPosition);
            old.m_Destroyed = true;
            return r;
        }
    }
}
