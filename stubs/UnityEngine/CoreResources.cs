// Stand-in for Unity's Resources, ScriptableObject and TextAsset: assets read from Assets/Resources as .txt and JSON files (README.md "Assets and the Resources form").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load tries path.json and then path.txt. Each file becomes one object, kept in a
    /// cache keyed by path plus extension. A .txt file becomes a TextAsset. CoreAssetReader turns a
    /// .json file into a prefab's GameObject tree or into some other asset, then fills its fields
    /// from the JSON. The store callback caches the new object before its fields are filled, so a
    /// reference back to the same Resources path resolves to the object still being built.
    /// ScriptableObject is empty here: it has no static CreateInstance, unlike Unity's
    /// ScriptableObject, which has one.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        public string text
        {
            get { return m_Text; }
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    /// <summary>
    /// Assets under AppContext.BaseDirectory/Assets/Resources: "path.txt" is a TextAsset; "path.json" a
    /// prefab ({"type": "GameObject", "objects": {...}}) or another asset ({"type": "Class", "fields": {...}}).
    /// Each asset is read once and the same object returned after.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Only this one folder is searched. Unity merges every folder named Resources anywhere
        /// under Assets.
        /// </summary>
        internal static string RootFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>The asset at path if it is of that type (for a component type: that component of the prefab's root), else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            // A .json file is always read as a prefab or asset description, never as a TextAsset.
            // Extensions such as .bytes or .csv are never looked at. Unity imports .json, .txt,
            // .bytes and other text files as TextAsset.
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var asset = LoadFile(path, ext);
                if (asset == null) continue;
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    var c = ((GameObject)asset).GetComponent(systemTypeInstance);
                    if (c != null) return c;
                }
            }
            return null;
        }

        static Object LoadFile(string path, string ext)
        {
            Object asset;
            if (cache.TryGetValue(path + ext, out asset)) return asset;
            string file = FindFile(path + ext);
            if (file == null) return null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (ext == ".txt")
            {
                asset = new TextAsset(File.ReadAllText(file));
                asset.name = name;
                cache[path + ext] = asset;
                return asset;
            }
            return CoreAssetReader.Read(path, name, file, a => cache[path + ext] = a);
        }

        /// <summary>The file for a Resources path; names are matched without regard to case if not exact.</summary>
        static string FindFile(string relative)
        {
            string exact = Path.Combine(RootFolder, relative);
            if (File.Exists(exact)) return exact;
            string dir = RootFolder;
            var parts = relative.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string match = null;
                var entries = i == parts.Length - 1 ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
                foreach (var e in entries)
                    if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase)) { match = e; break; }
                if (match == null) return null;
                dir = match;
            }
            return dir;
        }
    }

    /// <summary>Reads one JSON asset: builds a prefab's objects and components, or an asset, and fills their fields.</summary>
    internal static class CoreAssetReader
    {
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        class Context
        {
            public string path;
            public GameObject root;
            public Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        }

        static void Warn(Context ctx, string message)
        {
            Console.Error.WriteLine("Resources: " + ctx.path + ": " + message);
        }

        internal static Object Read(string path, string name, string file, Action<Object> store)
        {
            var ctx = new Context { path = path };
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                Warn(ctx, "not valid JSON: " + e.Message);
                return null;
            }
            using (doc)
            {
                var json = doc.RootElement;
                JsonElement typeElement;
                if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty("type", out typeElement))
                {
                    Warn(ctx, "no \"type\"");
                    return null;
                }
                string typeName = typeElement.GetString();
                if (typeName == "GameObject" || typeName == "UnityEngine.GameObject")
                {
                    JsonElement objects;
                    json.TryGetProperty("objects", out objects);
                    return ReadPrefab(ctx, name, objects, store);
                }
                Type type = FindType(typeName, typeof(Object));
                if (type == null || type.IsAbstract)
                {
                    Warn(ctx, "unknown asset type " + typeName);
                    return null;
                }
                var asset = (Object)CoreReflection.CreateInstance(type);
                asset.name = name;
                store(asset);
                CoreReflection.FillSerializedDefaults(asset);
                JsonElement fields;
                if (json.TryGetProperty("fields", out fields)) Fill(asset, fields, ctx);
                if (asset is ScriptableObject)
                {
                    CoreReflection.Send(asset, "Awake");
                    CoreReflection.Send(asset, "OnEnable");
                }
                return asset;
            }
        }

        // ---------------- prefabs ----------------

        static Object ReadPrefab(Context ctx, string name, JsonElement objects, Action<Object> store)
        {
            bool rootRect = false;
            JsonElement rootEntry;
            if (objects.ValueKind == JsonValueKind.Object && objects.TryGetProperty("", out rootEntry))
                rootRect = rootEntry.ValueKind == JsonValueKind.Object && rootEntry.TryGetProperty("RectTransform", out _);
            ctx.root = new GameObject(name, true, rootRect, false);
            ctx.objects[""] = ctx.root;
            store(ctx.root);
            if (objects.ValueKind != JsonValueKind.Object) return ctx.root;

            var fills = new List<KeyValuePair<object, JsonElement>>();
            foreach (var entry in objects.EnumerateObject())
            {
                if (entry.Value.ValueKind != JsonValueKind.Object)
                {
                    Warn(ctx, "the entry \"" + entry.Name + "\" is not an object");
                    continue;
                }
                bool rect = entry.Value.TryGetProperty("RectTransform", out _);
                GameObject go = ObjectAt(ctx, entry.Name, rect);
                foreach (var p in entry.Value.EnumerateObject())
                {
                    switch (p.Name)
                    {
                        case "active": go.m_ActiveSelf = p.Value.ValueKind != JsonValueKind.False; continue;
                        case "layer": go.layer = p.Value.GetInt32(); continue;
                        case "position": go.m_Transform.localPosition = (Vector3)Convert(p.Value, typeof(Vector3), ctx); continue;
                        case "rotation": go.m_Transform.localRotation = Quaternion.Euler((Vector3)Convert(p.Value, typeof(Vector3), ctx)); continue;
                        case "scale": go.m_Transform.localScale = (Vector3)Convert(p.Value, typeof(Vector3), ctx); continue;
                    }
                    Type type = FindType(p.Name, typeof(Component));
                    if (type == null || type.IsAbstract)
                    {
                        Warn(ctx, "unknown component type " + p.Name + " on \"" + entry.Name + "\"");
                        continue;
                    }
                    Component c = null;
                    foreach (var existing in go.m_Components)
                        if (existing.GetType() == type || (existing is Transform && typeof(Transform).IsAssignableFrom(type))) c = existing;
                    if (c == null)
                    {
                        c = go.AddComponentInternal(type);
                        CoreReflection.FillSerializedDefaults(c);
                    }
                    if (c is Transform) c = go.m_Transform;
                    if (p.Value.ValueKind == JsonValueKind.Object) fills.Add(new KeyValuePair<object, JsonElement>(c, p.Value));
                }
            }
            foreach (var fill in fills) Fill(fill.Key, fill.Value, ctx);
            return ctx.root;
        }

        /// <summary>The object at a path inside the prefab, made (with any missing parents) if not there yet.</summary>
        static GameObject ObjectAt(Context ctx, string path, bool rect)
        {
            GameObject go;
            if (ctx.objects.TryGetValue(path, out go))
            {
                if (rect && !(go.m_Transform is RectTransform)) go.UseRectTransform();
                return go;
            }
            int slash = path.LastIndexOf('/');
            GameObject parent = ObjectAt(ctx, slash < 0 ? "" : path.Substring(0, slash), false);
            go = new GameObject(path.Substring(slash + 1), false, rect || parent.m_Transform is RectTransform, false);
            go.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(go.m_Transform);
            ctx.objects[path] = go;
            return go;
        }

        // ---------------- fields ----------------

        /// <summary>Public fields, non-public [SerializeField] fields, or public settable properties, by name.</summary>
        static void Fill(object target, JsonElement fields, Context ctx)
        {
            if (fields.ValueKind != JsonValueKind.Object) return;
            Type type = target.GetType();
            foreach (var p in fields.EnumerateObject())
            {
                FieldInfo field = null;
                PropertyInfo property = null;
                for (Type t = type; t != null && field == null && property == null; t = t.BaseType)
                {
                    var f = t.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) field = f;
                    // Unlike Unity's serializer, which writes only fields, this also accepts a
                    // public settable, non-indexed property of that name when no serializable
                    // field matches.
                    var prop = t.GetProperty(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                    if (field == null && prop != null && prop.GetSetMethod() != null && prop.GetIndexParameters().Length == 0) property = prop;
                }
                try
                {
                    if (field != null) field.SetValue(target, Convert(p.Value, field.FieldType, ctx));
                    else if (property != null) property.SetValue(target, Convert(p.Value, property.PropertyType, ctx));
                    else Warn(ctx, type.Name + " has no field " + p.Name);
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Warn(ctx, type.Name + "." + p.Name + ": " + e.Message);
                }
            }
        }

        static object Convert(JsonElement e, Type t, Context ctx)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            if (t.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.String) return Enum.Parse(t, e.GetString(), true);
                return Enum.ToObject(t, e.GetInt64());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (e.ValueKind == JsonValueKind.String) return System.Convert.ChangeType(e.GetString(), t, CultureInfo.InvariantCulture);
                decimal d;
                if (e.TryGetDecimal(out d)) return System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
                return System.Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return ConvertStruct(e, t, ctx);
            if (t.IsArray)
            {
                var items = Items(e);
                var array = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Convert(items[i], t.GetElementType(), ctx), i);
                return array;
            }
            if (CoreReflection.IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in Items(e)) list.Add(Convert(item, t.GetGenericArguments()[0], ctx));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (e.ValueKind != JsonValueKind.String) throw new FormatException("a " + t.Name + " is given by a name or path string");
                return Reference(e.GetString(), t, ctx);
            }
            if (t == typeof(object))
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    case JsonValueKind.Number: return e.GetDouble();
                }
            }
            if (t.IsClass && e.ValueKind == JsonValueKind.Object)
            {
                var instance = CoreReflection.CreateInstance(t);
                CoreReflection.FillSerializedDefaults(instance);
                Fill(instance, e, ctx);
                return instance;
            }
            throw new FormatException("cannot read " + e.GetRawText() + " as " + t.Name);
        }

        static List<JsonElement> Items(JsonElement e)
        {
            var items = new List<JsonElement>();
            if (e.ValueKind == JsonValueKind.Array) foreach (var item in e.EnumerateArray()) items.Add(item);
            else items.Add(e);
            return items;
        }

        /// <summary>Vector2/3/4, Quaternion, Color from [numbers] (Quaternion from 3 = Euler angles; Color from 3 = opaque) or {name: number}.</summary>
        static object ConvertStruct(JsonElement e, Type t, Context ctx)
        {
            object value = Activator.CreateInstance(t);
            var floats = new List<FieldInfo>();
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(float)) floats.Add(f);
            floats.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            if (e.ValueKind == JsonValueKind.Array)
            {
                var numbers = new List<float>();
                foreach (var item in e.EnumerateArray()) numbers.Add((float)Convert(item, typeof(float), ctx));
                if (t == typeof(Quaternion) && numbers.Count == 3) return Quaternion.Euler(numbers[0], numbers[1], numbers[2]);
                if (t == typeof(Color) && floats.Count == 4) floats[3].SetValue(value, 1f);
                for (int i = 0; i < numbers.Count && i < floats.Count; i++) floats[i].SetValue(value, numbers[i]);
                return value;
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                Fill(value, e, ctx);
                return value;
            }
            throw new FormatException("cannot read " + e.GetRawText() + " as " + t.Name);
        }

        /// <summary>
        /// A Sprite by name (a blank one); a GameObject or component by "#path inside this prefab" ("#" is
        /// the root); anything else by its Resources path.
        /// </summary>
        static object Reference(string reference, Type t, Context ctx)
        {
            // Any Sprite reference becomes a blank Sprite named after the string, shared by all
            // references with that name. Unity resolves a serialized Sprite to a sprite imported
            // from a texture, which this stub never loads.
            if (typeof(Sprite).IsAssignableFrom(t))
            {
                Sprite sprite;
                if (!sprites.TryGetValue(reference, out sprite))
                {
                    sprite = (Sprite)CoreReflection.CreateInstance(t);
                    sprite.name = reference;
                    sprites[reference] = sprite;
                }
                return sprite;
            }
            if (reference.StartsWith("#") && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
            {
                if (ctx.root == null) throw new FormatException(reference + ": not inside a prefab");
                string path = reference.Substring(1);
                GameObject go;
                if (!ctx.objects.TryGetValue(path, out go))
                {
                    var found = Transform.FindPath(ctx.root.m_Transform, path.Split('/'), 0);
                    if (found == null) throw new FormatException("no object " + reference + " in this prefab");
                    go = found.m_GameObject;
                }
                if (t == typeof(GameObject)) return go;
                var c = go.GetComponent(t);
                if (c == null) throw new FormatException("no " + t.Name + " on " + reference);
                return c;
            }
            var asset = Resources.Load(reference, t);
            if (asset == null) throw new FormatException("no " + t.Name + " at Resources path " + reference);
            return asset;
        }

        // ---------------- types ----------------

        /// <summary>By exact full name first, then by a short name that is unique across the loaded assemblies.</summary>
        internal static Type FindType(string name, Type baseType)
        {
            string key = baseType.FullName + "|" + name;
            Type found;
            if (typeCache.TryGetValue(key, out found)) return found;
            var stubs = typeof(Object).Assembly;
            LoadScriptAssemblies(stubs);
            var candidates = new List<Type>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != stubs && !References(asm, stubs)) continue;
                var exact = asm.GetType(name);
                if (exact != null && baseType.IsAssignableFrom(exact))
                {
                    typeCache[key] = exact;
                    return exact;
                }
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                foreach (var type in types)
                    if (type != null && type.Name == name && baseType.IsAssignableFrom(type)) candidates.Add(type);
            }
            if (candidates.Count == 1)
            {
                typeCache[key] = candidates[0];
                return candidates[0];
            }
            if (candidates.Count > 1) Console.Error.WriteLine("Resources: the type name " + name + " is ambiguous; give the full name");
            return null;
        }

        static bool scriptAssembliesLoaded;

        /// <summary>
        /// Loads the not yet loaded assemblies named by those that use the stand-ins (the game's scripts,
        /// when a test reads a prefab before it touched a game type), so their component types are found.
        /// </summary>
        static void LoadScriptAssemblies(Assembly stubs)
        {
            if (scriptAssembliesLoaded) return;
            scriptAssembliesLoaded = true;
            var loaded = new HashSet<string>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(asm.GetName().Name);
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm == stubs || !References(asm, stubs)) continue;
                foreach (var r in asm.GetReferencedAssemblies())
                {
                    if (loaded.Contains(r.Name)) continue;
                    loaded.Add(r.Name);
                    try
                    {
                        Assembly.Load(r);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        static bool References(Assembly asm, Assembly stubs)
        {
            string stubsName = stubs.GetName().Name;
            foreach (var r in asm.GetReferencedAssemblies())
                if (r.Name == stubsName) return true;
            return false;
        }
    }
}
