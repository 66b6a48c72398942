// Stand-in for UnityEngine.Color: a colour. Only its alpha (0 transparent to 1 opaque) is kept, the
// one component the project reads and fades.
namespace UnityEngine
{
    public struct Color
    {
        public float a;
    }
}
