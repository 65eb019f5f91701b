// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour, ScriptableObject), written to
// run the game headless. Messages such as Awake, Start and Update are found by name (see Lifecycle).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }

        public Transform transform { get { return gameObjectValue.transform; } }

        public string tag
        {
            get { return gameObjectValue.tag; }
            set { gameObjectValue.tag = value; }
        }

        internal override string GetName() { return gameObjectValue.name; }
        internal override void SetName(string value) { gameObjectValue.name = value; }

        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Lifecycle.RefreshComponent(this);
            }
        }

        internal bool isActiveAndEnabled { get { return enabledValue && gameObjectValue.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Where the object stands in its life: Awake sent, OnEnable sent (and no OnDisable since), Start sent.
        internal bool awoken;
        internal bool enableSent;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObjectValue.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
    }
}
