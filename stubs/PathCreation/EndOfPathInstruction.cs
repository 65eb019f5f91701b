// Stand-in for the Path Creator asset's core (namespace PathCreation), written to run the game headless.
namespace PathCreation
{
    // What a distance past either end of a path means: Loop wraps round to the start, Reverse
    // goes back and forth, Stop holds at the end.
    public enum EndOfPathInstruction
    {
        Loop,
        Reverse,
        Stop
    }
}
