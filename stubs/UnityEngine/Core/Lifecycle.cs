// Stand-in for the Unity engine, written to run the game headless: how messages such as Awake,
// OnEnable, OnDisable and OnDestroy reach MonoBehaviours. A message is a method found by name (private
// ones and inherited ones included), looked up once per type. Exceptions from a message are not caught.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Brings every MonoBehaviour under root in line with its object's active state: Awake once and
        // OnEnable when it becomes active and enabled, OnDisable when it stops being so.
        public static void Refresh(GameObject root)
        {
            if (!root.inScene || root.destroyed) return;
            foreach (Component component in root.components.ToArray())
            {
                RefreshComponent(component);
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Refresh(child.gameObjectValue);
            }
        }

        public static void RefreshComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour is null || behaviour.destroyed || !behaviour.gameObjectValue.inScene) return;
            GameObject gameObject = behaviour.gameObjectValue;

            if (!gameObject.activeInHierarchy)
            {
                Coroutines.StopAll(behaviour);
                if (behaviour.enableSent)
                {
                    behaviour.enableSent = false;
                    Send(behaviour, "OnDisable");
                }
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            bool shouldBeEnabled = behaviour.enabledValue && gameObject.activeInHierarchy && !behaviour.destroyed;
            if (shouldBeEnabled && !behaviour.enableSent)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable");
            }
            else if (!shouldBeEnabled && behaviour.enableSent)
            {
                behaviour.enableSent = false;
                Send(behaviour, "OnDisable");
            }
        }

        // The last messages of a behaviour that is being destroyed.
        public static void SendDestroy(MonoBehaviour behaviour)
        {
            Coroutines.StopAll(behaviour);
            if (behaviour.enableSent)
            {
                behaviour.enableSent = false;
                Send(behaviour, "OnDisable");
            }
            if (behaviour.awoken) Send(behaviour, "OnDestroy");
        }

        // Calls the message if the behaviour's type has it. A message that returns an IEnumerator (a
        // coroutine Start, say) is run as a coroutine.
        public static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = Find(behaviour.GetType(), message, argument == null ? null : argument.GetType());
            if (method == null) return;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            object result = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            if (result is IEnumerator routine && behaviour.gameObjectValue.activeInHierarchy) Coroutines.Start(behaviour, routine);
        }

        // Sends a message to every MonoBehaviour on the object (enabled or not, as Unity does for physics).
        public static void SendToAll(GameObject gameObject, string message, object argument)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed) Send(behaviour, message, argument);
            }
        }

        // Sends a message to the enabled MonoBehaviours on the object.
        public static void SendToEnabled(GameObject gameObject, string message)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.enableSent && !behaviour.destroyed) Send(behaviour, message);
            }
        }

        // A message with an argument (OnTriggerEnter(Collider)) may also be written without it.
        private static MethodInfo Find(Type type, string message, Type argumentType)
        {
            if (methods.TryGetValue((type, message), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == message && !method.IsGenericMethodDefinition && Fits(method.GetParameters(), argumentType))
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[(type, message)] = found;
            return found;
        }

        private static bool Fits(ParameterInfo[] parameters, Type argumentType)
        {
            if (parameters.Length == 0) return true;
            return parameters.Length == 1 && argumentType != null && parameters[0].ParameterType.IsAssignableFrom(argumentType);
        }
    }
}
