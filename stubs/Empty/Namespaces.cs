// Stand-in for the DOTween (DG.Tweening), UniRx and xLua (XLua) namespaces, written to run the game
// headless. The game only imports these namespaces and calls nothing in them, so each holds just a
// placeholder.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}

namespace UniRx
{
    internal static class Placeholder
    {
    }
}

namespace XLua
{
    internal static class Placeholder
    {
    }
}
