// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass), written to run
// the game headless. The game runs off the device here: there is no Java runtime, so creating either
// throws, as any call would, and the game's own try/catch carries on.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject()
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName) { throw NoRuntime(fieldName); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw NoRuntime(methodName); }

        public void Call(string methodName, params object[] args) { throw NoRuntime(methodName); }

        public void Dispose()
        {
        }

        internal static Exception NoRuntime(string name)
        {
            return new Exception("No Android runtime: the stand-in runs off the device (" + name + ").");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw NoRuntime(className);
        }
    }
}
