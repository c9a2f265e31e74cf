// Stand-in for Unity's UI components: plain holders of what the screen shows.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    // Not clamped: the energy bar holds 0 to 100.
    public class Slider : Behaviour { public float value; }

    public class Image : Behaviour { public Sprite sprite; }
}
