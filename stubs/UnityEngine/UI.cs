// A plain stand-in for Unity's UI components: only the members that src/ calls, nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize = 14;

        public TextGenerator cachedTextGenerator => new TextGenerator { fontSizeUsedForBestFit = fontSize };
    }

    public class Image : Component { public Sprite sprite; }

    public class Slider : Component { public float value; }

    public class Button : Component { public bool interactable = true; }
}
