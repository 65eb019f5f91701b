// Stand-in for the Unity engine's Random (UnityEngine math types), written to run the game headless.
// Backed by System.Random; InitState reseeds it so that a run can be repeated.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // An int from minInclusive up to but not including maxExclusive. When max is below min
        // the range runs the other way: min down to max + 1.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return generator.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive - generator.Next(0, minInclusive - maxExclusive);
        }
    }
}
