// Stand-in for UnityEngine.Sprite: a named image. There is no art: a sprite is its name only.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
