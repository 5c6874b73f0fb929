// Stand-in for Unity's UnityEngine.GameObject: components, active state, layer and scene membership.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>Set on the root of a prefab asset: its objects are in no scene and get no messages.</summary>
        internal bool m_IsAsset;
        /// <summary>The scene of a root object (see SceneManager); a child is in its root's scene.</summary>
        internal int m_SceneHandle;
        /// <summary>Set while its OnDisable/OnDestroy messages run, before it is marked destroyed.</summary>
        internal bool m_Dying;

        public int layer;

        public GameObject(string name) : this(name, false, false, true)
        {
        }

        /// <summary>
        /// register false: an object of a prefab asset or of a copy under construction, not made a scene root here.
        /// </summary>
        internal GameObject(string name, bool asset, bool rectTransform, bool register)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = rectTransform ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (register)
            {
                m_SceneHandle = SceneManagement.SceneManager.ActiveHandle;
                EnginePlayer.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        internal GameObject Root
        {
            get
            {
                Transform t = m_Transform;
                while (t.m_Parent != null) t = t.m_Parent;
                return t.m_GameObject;
            }
        }

        /// <summary>In a scene (not a prefab asset) and not destroyed: messages run on its components.</summary>
        internal bool IsLive
        {
            get { return !m_Destroyed && !m_Dying && !Root.m_IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            if (IsLive) EnginePlayer.Reconcile(this);
        }

        // ---------------- components ----------------

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first, then the component (made with its parameterless
        /// constructor, or without a constructor when it has none; its fields stay as the constructor
        /// left them, a null list stays null); Awake and OnEnable run at once when the object is active
        /// in a scene, Start before its first Update.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = AddComponentInternal(componentType);
            if (c is MonoBehaviour && IsLive) EnginePlayer.ReconcileComponent((MonoBehaviour)c);
            return c;
        }

        /// <summary>Adds without running messages (prefab loading and copies).</summary>
        internal Component AddComponentInternal(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
            foreach (var required in CoreReflection.RequiredComponents(componentType))
            {
                if (required != componentType && GetComponent(required) == null && !required.IsAbstract)
                    AddComponentInternal(required);
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) UseRectTransform();
                return m_Transform;
            }
            var c = (Component)CoreReflection.CreateInstance(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour) EnginePlayer.AddBehaviour((MonoBehaviour)c);
            return c;
        }

        /// <summary>Replaces the Transform with a RectTransform, keeping place, values and children.</summary>
        internal void UseRectTransform()
        {
            Transform old = m_Transform;
            var rt = new RectTransform();
            rt.m_GameObject = this;
            rt.CopyLocalFrom(old);
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var child in rt.m_Children) child.m_Parent = rt;
            old.m_Children.Clear();
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        /// <summary>Depth first from this object; only active objects unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive, false).ToArray();
        }

        List<T> GetComponentsInChildren<T>(bool includeInactive, bool firstOnly)
        {
            var list = new List<T>();
            Collect(m_Transform, includeInactive, firstOnly, list);
            return list;
        }

        static void Collect<T>(Transform t, bool includeInactive, bool firstOnly, List<T> list)
        {
            if (!includeInactive && !t.m_GameObject.activeInHierarchy) return;
            foreach (var c in t.m_GameObject.m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    list.Add((T)(object)c);
                    if (firstOnly) return;
                }
            }
            foreach (var child in t.m_Children)
            {
                if (child.m_Destroyed) continue;
                Collect(child, includeInactive, firstOnly, list);
                if (firstOnly && list.Count > 0) return;
            }
        }
    }
}
