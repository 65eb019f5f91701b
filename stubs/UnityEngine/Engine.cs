// Stand-in for the Unity engine, written to run the game headless. Engine is NOT part of Unity's API:
// it is the host's side of the stand-in, which Unity's player would be. It holds the scene (the live
// objects) and runs the player loop, one frame of exactly 1/60 s per Step:
//   Start (before a behaviour's first Update), Update, coroutines, the physics step (Rigidbody motion,
//   then OnTriggerEnter/Stay/Exit), LateUpdate, camera messages (OnPreCull, OnPreRender, OnPostRender
//   on enabled cameras' objects), then the objects destroyed during the frame go (OnDisable, OnDestroy).
// Awake and OnEnable are sent when a component is added to an active object or its object becomes
// active. A behaviour added during a frame starts in the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        // Live scene objects and their components, in creation order.
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Object> pendingDestroy = new List<Object>();

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // What Input.touchCount reads.
        public static int TouchCount { get; set; }

        // When set, what Application.persistentDataPath / Application.dataPath give.
        public static string PersistentDataPath { get; set; }
        public static string DataPath { get; set; }

        // The live objects of the scene that have no parent, in creation order.
        public static IEnumerable<GameObject> RootObjects
        {
            get
            {
                foreach (GameObject gameObject in objects.ToArray())
                {
                    if (!gameObject.destroyed && gameObject.transform.parentValue is null) yield return gameObject;
                }
            }
        }

        // Input.GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        // Drops the whole scene (no messages), the coroutines, the physics state, the input, the loaded
        // resources and the clock. The path overrides stay.
        public static void Reset()
        {
            foreach (GameObject gameObject in objects) gameObject.destroyed = true;
            foreach (Component component in components) component.destroyed = true;
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            Coroutines.Clear();
            Physics.Reset();
            Input.Reset();
            TouchCount = 0;
            Time.Reset();
            Resources.ClearCache();
            EventSystems.EventSystem.current = null;
            QuitRequested = false;
        }

        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enableSent && !behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Lifecycle.Send(behaviour, "Start");
                }
            }
            SendToStarted("Update");
            Coroutines.Step();
            Physics.Simulate(FrameTime);
            SendToStarted("LateUpdate");
            foreach (Component component in components.ToArray())
            {
                if (component is Camera camera && camera.isActiveAndEnabled && !camera.destroyed)
                {
                    Lifecycle.SendToEnabled(camera.gameObject, "OnPreCull");
                    Lifecycle.SendToEnabled(camera.gameObject, "OnPreRender");
                    Lifecycle.SendToEnabled(camera.gameObject, "OnPostRender");
                }
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch) DestroyOne(obj);
                RemoveDestroyed();
            }
            Input.down.Clear();
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enableSent && behaviour.started && !behaviour.destroyed) Lifecycle.Send(behaviour, message);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
            }
            return behaviours;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }

        internal static List<Component> SceneComponents() { return components; }

        // Puts an object and the components that it already has into the scene.
        internal static void AddObject(GameObject gameObject)
        {
            gameObject.inScene = true;
            objects.Add(gameObject);
            components.AddRange(gameObject.components);
        }

        internal static void AddComponent(Component component) { components.Add(component); }

        internal static void ReplaceComponent(Component old, Component replacement)
        {
            components[components.IndexOf(old)] = replacement;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            DestroyOne(obj);
            RemoveDestroyed();
        }

        private static void RemoveDestroyed()
        {
            objects.RemoveAll(gameObject => gameObject.destroyed);
            components.RemoveAll(component => component.destroyed);
        }

        private static void DestroyOne(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject gameObject)
            {
                DestroyTree(gameObject);
                gameObject.transform.Attach(null);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour) Lifecycle.SendDestroy(behaviour);
                component.destroyed = true;
                component.gameObjectValue.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed) Lifecycle.SendDestroy(behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToArray()) DestroyTree(child.gameObjectValue);
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components) component.destroyed = true;
        }
    }
}
