// Stand-in for the Unity engine, written to run the game headless: what Object.Instantiate does.
// The whole object tree is copied with its components. Every instance field of a component (public or
// private, up to the engine's own base classes) is copied by value; a reference to an object inside the
// original tree (a GameObject, Transform or component) is pointed at its copy, also inside lists and
// arrays (which are copied). Other references are shared, except that a field whose new component's
// constructor already made a value (a dictionary, say) keeps that value. Fields marked
// [NonSerialized] keep the new component's own value, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            Object clone = CloneTree(original, out GameObject root);
            if (root is null) return clone;
            Transform source = SourceRoot(original).transform;
            if (worldPositionStays)
            {
                root.transform.localPosition = source.position;
                root.transform.localRotation = source.rotation;
                root.transform.localScale = source.lossyScale;
                root.transform.SetParent(parent, true);
            }
            else
            {
                root.transform.Attach(parent);
            }
            GoLive(root);
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object clone = CloneTree(original, out GameObject root);
            if (root is null) return clone;
            root.transform.Attach(parent);
            root.transform.position = position;
            root.transform.rotation = rotation;
            GoLive(root);
            return clone;
        }

        private static GameObject SourceRoot(Object original)
        {
            return original as GameObject ?? (original as Component)?.gameObject;
        }

        // Copies the tree outside the scene (no messages yet) and gives back the copy of original.
        private static Object CloneTree(Object original, out GameObject root)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = SourceRoot(original);
            if (sourceRoot is null)
            {
                root = null;
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            root = CopyObjects(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component source) CopyFields(source, (Component)pair.Value, map);
            }
            return map[original];
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.hideFlags = source.hideFlags;
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                map[component] = copy.AttachNew(component.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObjects(child.gameObjectValue, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour behaviour) ((Behaviour)copy).enabledValue = behaviour.enabledValue;
            for (Type type = source.GetType(); !IsEngineBase(type); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    field.SetValue(copy, CopyValue(field.GetValue(source), field.GetValue(copy), map));
                }
            }
        }

        // The stand-in's own bookkeeping lives on these types; their fields are not copied.
        private static bool IsEngineBase(Type type)
        {
            return type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component)
                || type == typeof(Transform) || type == typeof(Object);
        }

        private static object CopyValue(object value, object ownValue, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object reference) return map.TryGetValue(reference, out Object copy) ? copy : reference;
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyElement(array.GetValue(i), map), i);
                return newArray;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) newList.Add(CopyElement(item, map));
                return newList;
            }
            return ownValue ?? value;
        }

        private static object CopyElement(object item, Dictionary<Object, Object> map)
        {
            return item is Object reference && map.TryGetValue(reference, out Object copy) ? copy : item;
        }

        // Puts the copied tree into the scene, then sends Awake and OnEnable where it is active.
        private static void GoLive(GameObject root)
        {
            AddToScene(root);
            Lifecycle.Refresh(root);
        }

        private static void AddToScene(GameObject gameObject)
        {
            Engine.AddObject(gameObject);
            foreach (Transform child in gameObject.transform.children) AddToScene(child.gameObjectValue);
        }

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object obj) { return obj.GetInstanceID(); }
        }
    }
}
