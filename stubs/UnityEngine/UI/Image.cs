// Stand-in for UnityEngine.UI.Image: a UI picture; only its colour (whose alpha fades) is kept.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color { a = 1f };
    }
}
