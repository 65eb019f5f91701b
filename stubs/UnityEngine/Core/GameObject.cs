// Stand-in for the Unity engine (UnityEngine.GameObject), written to run the game headless.
// A GameObject made with `new` lives in the scene; the trees that Resources.Load reads are assets
// (inScene false): they get no messages, are not roots of the scene and are not seen by physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool activeSelfValue = true;
        private string objectName;
        private Transform transformValue;

        public GameObject(string name) : this(name, true, false)
        {
        }

        internal GameObject(string name, bool inScene, bool rectTransform)
        {
            objectName = name;
            this.inScene = inScene;
            transformValue = rectTransform ? new RectTransform() : new Transform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
            if (inScene) Engine.AddObject(this);
        }

        internal override string GetName() { return objectName; }
        internal override void SetName(string value) { objectName = value; }

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!inScene || destroyed || !activeSelfValue) return false;
                Transform parent = transformValue.parentValue;
                return parent is null || parent.gameObjectValue.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Lifecycle.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type (m_Type0) of each RequireComponent is added here, while Unity
            // also adds the second and third types the attribute can name.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            }
            return AttachNew(componentType);
        }

        // Adds a component without the RequireComponent rule (used when reading and cloning trees).
        internal Component AttachNew(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transformValue is RectTransform)) ReplaceTransform(new RectTransform());
                return transformValue;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObjectValue = this;
            components.Add(component);
            if (inScene) Engine.AddComponent(component);
            Lifecycle.RefreshComponent(component);
            return component;
        }

        // Unity turns a Transform into a RectTransform when one is added; the place in the tree is kept.
        private void ReplaceTransform(Transform replacement)
        {
            Transform old = transformValue;
            replacement.gameObjectValue = this;
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            replacement.parentValue = old.parentValue;
            if (!(old.parentValue is null))
            {
                List<Transform> siblings = old.parentValue.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            foreach (Transform child in old.children)
            {
                child.parentValue = replacement;
                replacement.children.Add(child);
            }
            components[components.IndexOf(old)] = replacement;
            if (inScene) Engine.ReplaceComponent(old, replacement);
            old.destroyed = true;
            transformValue = replacement;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        // The first live, active object with this name; a name with '/' is a path from a root object.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject candidate in Engine.SceneObjects())
            {
                if (!candidate.activeInHierarchy || candidate.name != parts[0]) continue;
                if (parts.Length == 1) return candidate;
                if (!(candidate.transform.parentValue is null)) continue;
                Transform found = candidate.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }
    }
}
