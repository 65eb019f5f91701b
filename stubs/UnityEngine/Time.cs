// Stand-in for the Unity engine (Time), written to run the game headless. Every frame lasts exactly
// Engine.FrameTime (1/60 s); the clock is advanced by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        // The frame number and the time at its start, kept in double so that long runs do not drift.
        internal static int frame;
        internal static double now;

        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)now; } }
        public static float unscaledTime { get { return (float)now; } }

        internal static void Advance()
        {
            frame++;
            now = frame * (double)Engine.FrameTime;
        }

        internal static void Reset()
        {
            frame = 0;
            now = 0;
        }
    }
}
