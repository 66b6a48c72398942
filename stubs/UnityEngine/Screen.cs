// Stand-in for UnityEngine.Screen: the size of the (absent) display, a portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
