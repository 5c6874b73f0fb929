// Stand-in for the engine's scripting runtime: creates components, finds and sends messages by reflection, knows which fields are serialized.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class CoreReflection
    {
        const BindingFlags DeclaredInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<Type, Type[]> requiredCache = new Dictionary<Type, Type[]>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> copiedFieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> serializedFieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The engine's own bases: their fields are engine state, not copied or serialized.</summary>
        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(GameObject);
        }

        /// <summary>With its parameterless constructor (public or not), else without running a constructor.</summary>
        internal static object CreateInstance(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object instance = ctor != null
                ? ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null)
                : RuntimeHelpers.GetUninitializedObject(type);
            if (instance is Object) ((Object)instance).EnsureInstanceID();
            return instance;
        }

        /// <summary>The types named by [RequireComponent] on the type and its bases.</summary>
        internal static Type[] RequiredComponents(Type type)
        {
            Type[] result;
            if (requiredCache.TryGetValue(type, out result)) return result;
            var list = new List<Type>();
            foreach (var attr in type.GetCustomAttributes(true))
            {
                if (attr.GetType().Name != "RequireComponent") continue;
                foreach (var f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var t = f.GetValue(attr) as Type;
                    if (t != null && !list.Contains(t)) list.Add(t);
                }
            }
            result = list.ToArray();
            requiredCache[type] = result;
            return result;
        }

        // ---------------- messages ----------------

        static Type[] MessageParameters(string message)
        {
            return message == "OnApplicationFocus" || message == "OnApplicationPause" ? new[] { typeof(bool) } : Type.EmptyTypes;
        }

        /// <summary>The message method declared on the concrete type chain (any access), or null.</summary>
        internal static MethodInfo FindMessage(Type type, string message)
        {
            MethodInfo m;
            if (messageCache.TryGetValue((type, message), out m)) return m;
            var parameters = MessageParameters(message);
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                m = t.GetMethod(message, DeclaredInstance, null, parameters, null);
                if (m != null && !m.IsAbstract) break;
                m = null;
            }
            messageCache[(type, message)] = m;
            return m;
        }

        internal static bool HasMessage(Object target, string message)
        {
            return FindMessage(target.GetType(), message) != null;
        }

        /// <summary>Sends a message if the object declares it; an exception is printed and the frame goes on.</summary>
        internal static void Send(Object target, string message, object arg = null)
        {
            var m = FindMessage(target.GetType(), message);
            if (m == null) return;
            Call(target, m, message, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static void Call(object target, MethodInfo m, string message, object[] args)
        {
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                ReportException(target.GetType().FullName + "." + message, e);
            }
        }

        internal static void ReportException(string where, Exception e)
        {
            Console.Error.WriteLine("Exception in " + where + ": " + e);
        }

        /// <summary>
        /// A method by name, anywhere on the type chain (InvokeRepeating): with no parameter, or with
        /// null for one of a reference type.
        /// </summary>
        internal static void CallByName(object target, string methodName)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(DeclaredInstance))
                {
                    if (m.Name != methodName) continue;
                    var parameters = m.GetParameters();
                    if (parameters.Length == 0)
                    {
                        Call(target, m, methodName, null);
                        return;
                    }
                    if (parameters.Length == 1 && !parameters[0].ParameterType.IsValueType)
                    {
                        Call(target, m, methodName, new object[] { null });
                        return;
                    }
                }
            }
        }

        // ---------------- fields ----------------

        static bool HasAttribute(MemberInfo member, string name)
        {
            foreach (var a in member.GetCustomAttributes(true))
                if (a.GetType().Name == name) return true;
            return false;
        }

        /// <summary>The instance fields below the engine bases that keep accepts, once per type.</summary>
        static FieldInfo[] Fields(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> keep)
        {
            FieldInfo[] result;
            if (cache.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(DeclaredInstance))
                    if (keep(f)) list.Add(f);
            }
            result = list.ToArray();
            cache[type] = result;
            return result;
        }

        /// <summary>Every instance field below the engine bases, except [NonSerialized] ones (what Instantiate copies).</summary>
        internal static FieldInfo[] CopiedFields(Type type)
        {
            return Fields(type, copiedFieldCache, f => !f.IsNotSerialized);
        }

        /// <summary>The fields the engine serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            return Fields(type, serializedFieldCache, f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || HasAttribute(f, "SerializeField")));
        }

        /// <summary>A [Serializable] class of the game or the stand-ins (UnityEvent included), not an engine object.</summary>
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (!t.IsSerializable) return false;
            string ns = t.Namespace ?? "";
            return !(ns == "System" || ns.StartsWith("System.") || ns.StartsWith("Microsoft."));
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>
        /// As the engine does when it loads a script's serialized fields (assets, prefabs; not a runtime
        /// AddComponent): a null string becomes "", a null list or
        /// array an empty one, a null [Serializable] class (a UnityEvent too) a new instance. Only the
        /// game's scripts (not the stand-ins, whose fields are initialized by their own code).
        /// </summary>
        internal static void FillSerializedDefaults(object obj, int depth = 0)
        {
            if (depth > 7) return;
            Type type = obj.GetType();
            if (obj is Object && type.Assembly == typeof(Object).Assembly) return;
            foreach (var f in SerializedFields(type))
            {
                if (f.GetValue(obj) != null) continue;
                Type ft = f.FieldType;
                object value = null;
                if (ft == typeof(string)) value = "";
                else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                else if (IsList(ft)) value = Activator.CreateInstance(ft);
                else if (IsSerializableClass(ft))
                {
                    value = CreateInstance(ft);
                    FillSerializedDefaults(value, depth + 1);
                }
                if (value != null) f.SetValue(obj, value);
            }
        }
    }
}
