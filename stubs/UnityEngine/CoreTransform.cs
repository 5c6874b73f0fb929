// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy, paths of names, local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        // ---------------- hierarchy ----------------

        public Transform parent
        {
            get { return m_Parent; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// Moves this object under p (or to the scene roots when null), keeping its world place when
        /// worldPositionStays, else its local values; OnEnable/OnDisable follow the new active state.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            for (Transform t = p; t != null; t = t.m_Parent)
                if (ReferenceEquals(t, this)) return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            GameObject oldRoot = m_GameObject.Root;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EnginePlayer.RemoveRoot(m_GameObject);
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
            }
            else
            {
                m_GameObject.m_IsAsset = oldRoot.m_IsAsset;
                m_GameObject.m_SceneHandle = oldRoot.m_SceneHandle;
                if (!m_GameObject.m_IsAsset) EnginePlayer.AddRoot(m_GameObject);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
            }
            if (m_GameObject.IsLive) EnginePlayer.Reconcile(m_GameObject);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new IndexOutOfRangeException("Transform child out of bounds");
            return m_Children[index];
        }

        /// <summary>A child by name, or a path of names "a/b/c"; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException("n");
            return FindPath(this, n.Split('/'), 0);
        }

        internal static Transform FindPath(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            if (parts[i].Length == 0) return FindPath(t, parts, i + 1);
            foreach (var child in t.m_Children)
            {
                if (child.m_GameObject.name != parts[i]) continue;
                var found = FindPath(child, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        // ---------------- local values ----------------

        public Vector3 localPosition { get; set; }

        Quaternion m_LocalRotation = Quaternion.identity;

        // As in the engine, a rotation of length zero (a default value) is taken as the identity.
        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = Quaternion.Dot(value, value) < 1e-12f ? Quaternion.identity : value; }
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        internal virtual void CopyLocalFrom(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }

        // ---------------- world values (from the parent chain) ----------------

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set
            {
                if (Quaternion.Dot(value, value) < 1e-12f) value = Quaternion.identity;
                localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
            }
        }

        public Vector3 lossyScale
        {
            // Unlike Unity, this stub multiplies the parent's lossy scale and the local scale
            // component by component and ignores rotation. Unity derives lossyScale from the world
            // matrix, so under a rotated parent with uneven scale the two give different values.
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>Moves by translation, along this object's own axes unless relativeTo is World.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            Vector3 offset = relativeTo == Space.World ? translation : TransformDirection(translation);
            position = position + offset;
        }

        public void LookAt(Transform target)
        {
            if (target != null) LookAt(target.position, Vector3.up);
        }

        /// <summary>Turns the forward axis toward worldPosition, the up axis toward worldUp.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude < 1e-10f) return;
            rotation = Quaternion.LookRotation(direction, worldUp);
        }
    }

    /// <summary>
    /// A UI Transform. anchoredPosition is the local position's x and y (the anchors taken at the
    /// parent's pivot); the anchors are kept as set.
    /// </summary>
    public class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        internal override void CopyLocalFrom(Transform source)
        {
            base.CopyLocalFrom(source);
            var rt = source as RectTransform;
            if (rt == null) return;
            anchorMin = rt.anchorMin;
            anchorMax = rt.anchorMax;
        }
    }
}
