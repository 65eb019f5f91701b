// Stand-in for the Unity engine, written to run the game headless: reads the JSON descriptions of
// prefabs and ScriptableObject assets that Resources.Load finds.
// A .prefab is one object tree:
//   { "name": "Panel", "layer": 5, "tag": "Untagged", "active": true,
//     "position": [0,0,0], "euler": [0,0,0], "scale": [1,1,1],
//     "components": [ { "type": "RectTransform" }, { "type": "Panel", "fields": { "Ref": "Child/Path" } } ],
//     "children": [ { "name": "Child", ... } ] }
// A .asset is { "type": "SomeHolder", "fields": { ... } }.
// Component and asset types are found by name (simple or full) in the loaded assemblies. Fields (public
// or private, or else properties with a setter, on the type or its bases) take: numbers, strings,
// booleans, enum names, [x,y(,z(,w))] for Vector2/3/4, Quaternion (3 numbers: Euler angles) and Color,
// JSON objects for plain classes, arrays for arrays and lists. A GameObject, Transform or component
// field takes a path inside the same prefab ("" is the root, "A/B" a descendant) and gets that object,
// its transform or its component of the field's type. Any other asset field (Sprite, Material,
// AudioClip, ...) takes a Resources path and gets Resources.Load of it. Mistakes in a file throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetReader
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject ReadPrefab(string file)
        {
            JsonElement root = Parse(file);
            List<(object, JsonElement)> fieldsToSet = new List<(object, JsonElement)>();
            GameObject prefab = ReadObject(root, Path.GetFileNameWithoutExtension(file), null, fieldsToSet, file);
            Func<string, Type, object> findReference = (path, type) => FindReference(prefab, path, type, file);
            foreach ((object target, JsonElement fields) in fieldsToSet) SetFields(target, fields, findReference, file);
            return prefab;
        }

        public static ScriptableObject ReadScriptableObject(string file)
        {
            JsonElement root = Parse(file);
            Type type = FindType(root.GetProperty("type").GetString(), typeof(ScriptableObject), file);
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            if (root.TryGetProperty("fields", out JsonElement fields))
            {
                SetFields(asset, fields, (path, fieldType) => throw Error(file, "a " + fieldType.Name + " field of an asset cannot refer to a scene object"), file);
            }
            return asset;
        }

        private static JsonElement Parse(string file)
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                return document.RootElement.Clone();
            }
        }

        private static GameObject ReadObject(JsonElement element, string defaultName, Transform parent, List<(object, JsonElement)> fieldsToSet, string file)
        {
            JsonElement[] components = element.TryGetProperty("components", out JsonElement list) ? list.EnumerateArray().ToArray() : new JsonElement[0];
            bool rectTransform = components.Any(component => FindType(component.GetProperty("type").GetString(), typeof(Component), file) == typeof(RectTransform));
            string name = element.TryGetProperty("name", out JsonElement nameElement) ? nameElement.GetString() : defaultName;

            GameObject gameObject = new GameObject(name, false, rectTransform);
            if (element.TryGetProperty("layer", out JsonElement layer)) gameObject.layer = layer.GetInt32();
            if (element.TryGetProperty("tag", out JsonElement tag)) gameObject.tag = tag.GetString();
            if (element.TryGetProperty("active", out JsonElement active)) gameObject.activeSelfValue = active.GetBoolean();
            if (element.TryGetProperty("position", out JsonElement position)) gameObject.transform.localPosition = (Vector3)ToValue(position, typeof(Vector3), null, file);
            if (element.TryGetProperty("euler", out JsonElement euler)) gameObject.transform.localRotation = (Quaternion)ToValue(euler, typeof(Quaternion), null, file);
            if (element.TryGetProperty("scale", out JsonElement scale)) gameObject.transform.localScale = (Vector3)ToValue(scale, typeof(Vector3), null, file);
            gameObject.transform.Attach(parent);

            foreach (JsonElement component in components)
            {
                Component added = gameObject.AttachNew(FindType(component.GetProperty("type").GetString(), typeof(Component), file));
                if (component.TryGetProperty("fields", out JsonElement fields)) fieldsToSet.Add((added, fields));
            }
            if (element.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) ReadObject(child, "GameObject", gameObject.transform, fieldsToSet, file);
            }
            return gameObject;
        }

        private static void SetFields(object target, JsonElement fields, Func<string, Type, object> findReference, string file)
        {
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                FieldInfo field = null;
                PropertyInfo setter = null;
                // Unity's serializer fills only public fields and fields marked [SerializeField],
                // and never sets properties. This search instead walks from the object's own type
                // up through its bases, and the first type that declares the name wins. On that
                // type a field of any access is used, or else a property with a setter of any
                // access. A name that no type declares throws rather than being skipped.
                for (Type type = target.GetType(); type != null && field == null && setter == null; type = type.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    field = type.GetField(property.Name, flags);
                    PropertyInfo candidate = field == null ? type.GetProperty(property.Name, flags) : null;
                    if (candidate != null && candidate.GetSetMethod(true) != null) setter = candidate;
                }
                if (field != null) field.SetValue(target, ToValue(property.Value, field.FieldType, findReference, file));
                else if (setter != null) setter.SetValue(target, ToValue(property.Value, setter.PropertyType, findReference, file));
                else throw Error(file, target.GetType().Name + " has no field \"" + property.Name + "\"");
            }
        }

        private static object ToValue(JsonElement value, Type type, Func<string, Type, object> findReference, string file)
        {
            if (value.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
            if (type == typeof(bool)) return value.ValueKind == JsonValueKind.String ? bool.Parse(value.GetString()) : value.GetBoolean();
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString(), true) : Enum.ToObject(type, value.GetInt64());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                string text = value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion) || type == typeof(Color))
            {
                return ToVector(value.EnumerateArray().Select(item => item.GetSingle()).ToArray(), type);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return findReference(value.GetString(), type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return value.GetString() == string.Empty ? null : Resources.Load(value.GetString(), type);
            }
            if (type.IsArray)
            {
                object[] items = value.EnumerateArray().Select(item => ToValue(item, type.GetElementType(), findReference, file)).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in value.EnumerateArray()) list.Add(ToValue(item, type.GetGenericArguments()[0], findReference, file));
                return list;
            }
            if (value.ValueKind == JsonValueKind.Object)
            {
                object instance = Activator.CreateInstance(type, true);
                SetFields(instance, value, findReference, file);
                return instance;
            }
            throw Error(file, "cannot read " + value.GetRawText() + " as a " + type.Name);
        }

        // Three numbers for a Quaternion are Euler angles; a Color without alpha is opaque.
        private static object ToVector(float[] n, Type type)
        {
            float At(int i, float otherwise) { return i < n.Length ? n[i] : otherwise; }
            if (type == typeof(Vector2)) return new Vector2(At(0, 0f), At(1, 0f));
            if (type == typeof(Vector3)) return new Vector3(At(0, 0f), At(1, 0f), At(2, 0f));
            if (type == typeof(Vector4)) return new Vector4(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 0f));
            if (type == typeof(Color)) return new Color(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 1f));
            return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(At(0, 0f), At(1, 0f), At(2, 0f));
        }

        private static object FindReference(GameObject prefab, string path, Type type, string file)
        {
            Transform found = path == string.Empty ? prefab.transform : prefab.transform.Find(path);
            if (found is null) throw Error(file, "no object at \"" + path + "\" for a " + type.Name + " field");
            if (type == typeof(GameObject)) return found.gameObjectValue;
            Component component = found.gameObjectValue.GetComponent(type);
            if (component is null) throw Error(file, "no " + type.Name + " on \"" + path + "\"");
            return component;
        }

        // A type by full or simple name, in any assembly of this stand-in's load context, that is a baseType.
        private static Type FindType(string name, Type baseType, string file)
        {
            if (types.TryGetValue(name, out Type cached) && baseType.IsAssignableFrom(cached)) return cached;
            List<Type> candidates = new List<Type>();
            foreach (Assembly assembly in AssemblyLoadContext.GetLoadContext(typeof(AssetReader).Assembly).Assemblies)
            {
                foreach (Type type in TypesOf(assembly))
                {
                    if ((type.FullName == name || type.Name == name) && baseType.IsAssignableFrom(type) && !type.IsAbstract) candidates.Add(type);
                }
            }
            Type found = candidates.FirstOrDefault(type => type.FullName == name) ?? candidates.FirstOrDefault();
            if (found == null) throw Error(file, "no " + baseType.Name + " type named \"" + name + "\"");
            types[name] = found;
            return found;
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null);
            }
        }

        private static InvalidDataException Error(string file, string message)
        {
            return new InvalidDataException(file + ": " + message);
        }
    }
}
