// Stand-in for Unity's Object.Instantiate: copies a whole hierarchy with its components' fields, references inside the copy remapped.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class CoreInstantiate
    {
        /// <summary>
        /// A GameObject: copies it and its children. A component: copies its GameObject and returns the
        /// copy's component. Anything else (an asset): a new object with its fields copied.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject sourceGo = original as GameObject;
            if (sourceGo == null && original is Component) sourceGo = ((Component)original).m_GameObject;
            if (sourceGo == null)
            {
                var copy = (Object)CoreReflection.CreateInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneObject(sourceGo, map, pairs);
            clone.name = sourceGo.name + "(Clone)";
            foreach (var pair in pairs)
            {
                if (pair.Key is Transform) ((Transform)pair.Value).CopyLocalFrom((Transform)pair.Key);
                else CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour) ((Behaviour)pair.Value).m_Disabled = ((Behaviour)pair.Key).m_Disabled;
            }

            Transform source = sourceGo.m_Transform, t = clone.m_Transform;
            if (parent == null)
            {
                t.localPosition = source.position;
                t.localRotation = source.rotation;
                clone.m_SceneHandle = SceneManagement.SceneManager.ActiveHandle;
                EnginePlayer.AddRoot(clone);
            }
            else
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (instantiateInWorldSpace)
                {
                    t.position = source.position;
                    t.rotation = source.rotation;
                }
            }
            if (clone.IsLive) EnginePlayer.Reconcile(clone);
            return original is Component ? (Object)map[original] : clone;
        }

        /// <summary>The object and its children with new, empty components of the same types (no messages yet).</summary>
        static GameObject CloneObject(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name, false, source.m_Transform is RectTransform, false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.layer = source.layer;
            map[source] = go;
            foreach (var c in source.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component copy;
                if (c is Transform)
                {
                    copy = go.m_Transform;
                }
                else
                {
                    copy = (Component)CoreReflection.CreateInstance(c.GetType());
                    copy.m_GameObject = go;
                    go.m_Components.Add(copy);
                    if (copy is MonoBehaviour) EnginePlayer.AddBehaviour((MonoBehaviour)copy);
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in source.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                var childCopy = CloneObject(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        /// <summary>Copies every field (but [NonSerialized] ones and the engine's own) from source to target.</summary>
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (var f in CoreReflection.CopiedFields(source.GetType()))
            {
                bool keep;
                object value = CopyValue(f.GetValue(source), map, out keep);
                if (!keep) f.SetValue(target, value);
            }
        }

        /// <summary>
        /// Values and strings as they are; engine objects inside the copied hierarchy become their copies;
        /// lists and arrays are copied element by element; [Serializable] class instances are cloned.
        /// keep: a value the copy does not take (delegates, dictionaries, other runtime-only objects),
        /// so the copy keeps its own.
        /// </summary>
        static object CopyValue(object value, Dictionary<object, object> map, out bool keep)
        {
            keep = false;
            if (value == null) return null;
            object mapped;
            if (!(value is string) && !value.GetType().IsValueType && map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyElement(array.GetValue(i), map), i);
                return copy;
            }
            if (CoreReflection.IsList(type))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var element in (IList)value) copy.Add(CopyElement(element, map));
                return copy;
            }
            if (CoreReflection.IsSerializableClass(type))
            {
                var copy = CoreReflection.CreateInstance(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            keep = true;
            return null;
        }

        static object CopyElement(object element, Dictionary<object, object> map)
        {
            bool keep;
            object copy = CopyValue(element, map, out keep);
            return keep ? element : copy;
        }
    }
}
