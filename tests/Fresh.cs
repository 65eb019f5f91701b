using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

/// <summary>
/// Runs a static test scenario in a new load context holding fresh copies of the game, the engine
/// stand-in and LitJson, so each scenario starts from a new program's static state, as a new start
/// of the game would; a locale that the scenario sets ends with it.
/// </summary>
public static class Fresh
{
    private static readonly string[] FreshAssemblies = { "MusicRun", "UnityEngine", "Example", "LitJson", "MusicRun.Tests" };

    private sealed class Context : AssemblyLoadContext
    {
        public Context() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(FreshAssemblies, name.Name) < 0) return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }

    public static void Run(Action scenario)
    {
        var context = new Context();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            Assembly tests = context.LoadFromAssemblyName(typeof(Fresh).Assembly.GetName());
            MethodInfo method = tests.GetType(scenario.Method.DeclaringType.FullName)
                .GetMethod(scenario.Method.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(null, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            context.Unload();
        }
    }
}
