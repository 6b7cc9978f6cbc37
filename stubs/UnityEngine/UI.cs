// Stand-in for UnityEngine.UI: nothing is drawn.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color = Color.white;
    public Sprite sprite;
}
