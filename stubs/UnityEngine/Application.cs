// Stand-in for the Unity engine (Application, Debug), written to run the game headless.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The folder that holds Resources/ (the build output unless Engine.DataPath says otherwise).
        public static string dataPath
        {
            get { return (Engine.DataPath ?? AppContext.BaseDirectory).TrimEnd('/', '\\'); }
        }

        // A folder for saved data (under the temp folder unless Engine.PersistentDataPath says otherwise).
        public static string persistentDataPath
        {
            get
            {
                string path = Engine.PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistentData");
                Directory.CreateDirectory(path);
                return path.TrimEnd('/', '\\');
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        // Ends the player loop: Engine.QuitRequested turns true.
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
