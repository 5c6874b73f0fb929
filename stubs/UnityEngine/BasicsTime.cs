// Stand-in for Unity's Time: game time driven by the frame loop (EnginePlayer.Step).
namespace UnityEngine
{
    public static class Time
    {
        private static double elapsed;

        /// <summary>Seconds since the start, as of the beginning of this frame.</summary>
        public static float time => (float)elapsed;

        /// <summary>Seconds the current frame advanced.</summary>
        public static float deltaTime { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            elapsed += dt;
        }
    }
}
