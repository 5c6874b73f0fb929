// Stand-in for Unity's UnityEngine.Transform and RectTransform: the hierarchy, paths of names, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        // ---------------- hierarchy ----------------

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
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
                Vector3 ps = p != null ? p.lossyScale : new Vector3(1f, 1f, 1f);
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (m_GameObject.IsLive) EnginePlayer.Reconcile(m_GameObject);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Transform root
        {
            get { return m_GameObject.Root.m_Transform; }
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

        public int GetSiblingIndex()
        {
            return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : EnginePlayer.RootIndex(m_GameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            var list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        // ---------------- local values ----------------

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return CoreMath.ToEuler(m_LocalRotation); }
            set { m_LocalRotation = CoreMath.FromEuler(value); }
        }

        internal virtual void CopyLocalFrom(Transform source)
        {
            m_LocalPosition = source.m_LocalPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
        }

        // ---------------- world values (from the parent chain) ----------------

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : CoreMath.Mul(m_Parent.rotation, m_LocalRotation); }
            set { m_LocalRotation = m_Parent == null ? value : CoreMath.Mul(CoreMath.Inverse(m_Parent.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return CoreMath.ToEuler(rotation); }
            set { rotation = CoreMath.FromEuler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : CoreMath.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 right
        {
            get { return CoreMath.Rotate(rotation, new Vector3(1f, 0f, 0f)); }
        }

        public Vector3 up
        {
            get { return CoreMath.Rotate(rotation, new Vector3(0f, 1f, 0f)); }
        }

        public Vector3 forward
        {
            get { return CoreMath.Rotate(rotation, new Vector3(0f, 0f, 1f)); }
            set { rotation = CoreMath.LookRotation(value, new Vector3(0f, 1f, 0f)); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = CoreMath.Add(CoreMath.Rotate(m_LocalRotation, CoreMath.Scale(m_LocalScale, p)), m_LocalPosition);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            v = CoreMath.Rotate(CoreMath.Inverse(m_LocalRotation), CoreMath.Sub(v, m_LocalPosition));
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return CoreMath.Rotate(rotation, direction);
        }

        /// <summary>Moves by translation, along this object's own axes unless relativeTo is World.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            Vector3 d = relativeTo == Space.World ? translation : TransformDirection(translation);
            position = CoreMath.Add(position, d);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = CoreMath.FromEuler(eulers);
            if (relativeTo == Space.Self) m_LocalRotation = CoreMath.Mul(m_LocalRotation, q);
            else rotation = CoreMath.Mul(q, rotation);
        }

        public void LookAt(Transform target)
        {
            if (target != null) LookAt(target.position, new Vector3(0f, 1f, 0f));
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, new Vector3(0f, 1f, 0f));
        }

        /// <summary>Turns the forward axis toward worldPosition, the up axis toward worldUp.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = CoreMath.Sub(worldPosition, position);
            if (CoreMath.Dot(d, d) < 1e-10f) return;
            rotation = CoreMath.LookRotation(d, worldUp);
        }
    }

    /// <summary>
    /// A UI Transform. anchoredPosition is the local position's x and y (the anchors taken at the
    /// parent's pivot); the anchors, size and pivot are kept as set.
    /// </summary>
    public class RectTransform : Transform
    {
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        internal override void CopyLocalFrom(Transform source)
        {
            base.CopyLocalFrom(source);
            var rt = source as RectTransform;
            if (rt == null) return;
            m_AnchorMin = rt.m_AnchorMin;
            m_AnchorMax = rt.m_AnchorMax;
            m_SizeDelta = rt.m_SizeDelta;
            m_Pivot = rt.m_Pivot;
        }
    }

    /// <summary>Vector and rotation arithmetic for the transform (Unity's conventions: Euler order Z, X, Y).</summary>
    internal static class CoreMath
    {
        const float Deg2Rad = (float)(Math.PI / 180.0);
        const float Rad2Deg = (float)(180.0 / Math.PI);

        internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        internal static Vector3 Normalize(Vector3 a)
        {
            float m = (float)Math.Sqrt(Dot(a, a));
            return m < 1e-5f ? new Vector3(0f, 0f, 0f) : new Vector3(a.x / m, a.y / m, a.z / m);
        }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>The inverse; a zero quaternion (a default value) counts as identity.</summary>
        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v);
            t = new Vector3(2f * t.x, 2f * t.y, 2f * t.z);
            Vector3 c = Cross(u, t);
            return new Vector3(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
        }

        internal static Quaternion FromEuler(Vector3 e)
        {
            float hx = e.x * Deg2Rad * 0.5f, hy = e.y * Deg2Rad * 0.5f, hz = e.z * Deg2Rad * 0.5f;
            var qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            var qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            var qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return Mul(Mul(qy, qx), qz);
        }

        internal static Vector3 ToEuler(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return new Vector3(0f, 0f, 0f);
            float s = 2f / n;
            float m00 = 1f - s * (q.y * q.y + q.z * q.z), m02 = s * (q.x * q.z + q.y * q.w);
            float m10 = s * (q.x * q.y + q.z * q.w), m11 = 1f - s * (q.x * q.x + q.z * q.z), m12 = s * (q.y * q.z - q.x * q.w);
            float m20 = s * (q.x * q.z - q.y * q.w), m22 = 1f - s * (q.x * q.x + q.y * q.y);
            double x = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
            double y, z;
            if (Math.Abs(m12) < 0.9999999)
            {
                y = Math.Atan2(m02, m22);
                z = Math.Atan2(m10, m11);
            }
            else
            {
                y = Math.Atan2(-m20, m00);
                z = 0;
            }
            return new Vector3(Angle(x), Angle(y), Angle(z));
        }

        static float Angle(double radians)
        {
            double d = radians * Rad2Deg % 360.0;
            if (d < 0) d += 360.0;
            if (d >= 359.9999) d = 0;
            d += 0.0;
            return (float)d;
        }

        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = Normalize(forward);
            if (Dot(f, f) == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            Vector3 r = Normalize(Cross(up, f));
            if (Dot(r, r) == 0f) r = Normalize(Cross(new Vector3(1f, 0f, 0f), f));
            Vector3 u = Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2);
        }
    }
}
