// Stand-in for UnityEngine.Caching: the engine's cache of downloaded assets. Here the only cached
// assets are those Resources has loaded, so cleaning the cache forgets them.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool CleanCache()
        {
            Resources.ClearCache();
            return true;
        }
    }
}
