// Stand-in for UnityEngine.Time: the stepped clock advanced by PlayerLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds since the start, as advanced by the frame steps.</summary>
        internal static double timeAsDouble;

        /// <summary>Number of frame steps run so far.</summary>
        internal static int frameCount;
    }
}
