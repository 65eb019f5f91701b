// Stand-in for the Unity engine's UnityEngine.SceneManagement and UnityEngine.U2D namespaces, written to
// run the game headless. The game imports them and uses nothing in them, so each holds a placeholder.
namespace UnityEngine.SceneManagement
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.U2D
{
    internal static class Placeholder
    {
    }
}
