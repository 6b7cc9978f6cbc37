// Stand-in for UnityEngine.UI: an Image's colour and sprite, nothing drawn.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color = Color.white;
    public Sprite sprite;
}
