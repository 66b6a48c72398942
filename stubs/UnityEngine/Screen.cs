// Stand-in for UnityEngine.Screen: the height of the (absent) display, that of a portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int height
        {
            get { return 1920; }
        }
    }
}
