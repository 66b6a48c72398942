// Stand-in for UnityEngine.Time: the stepped clock advanced by PlayerLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        /// <summary>Seconds since the start, as advanced by the frame steps.</summary>
        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        /// <summary>Number of frame steps run so far.</summary>
        internal static int frameCount;
    }
}
