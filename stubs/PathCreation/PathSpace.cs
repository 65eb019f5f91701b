// Stand-in for the Path Creator asset's core (namespace PathCreation), written to run the game headless.
namespace PathCreation
{
    // The space a path lies in: xyz keeps its points as they are, xy flattens them onto z = 0,
    // xz onto y = 0.
    public enum PathSpace
    {
        xyz,
        xy,
        xz
    }
}
