// Stand-in for Unity's UI (UnityEngine.UI Text and Image) and TextMesh Pro (TMPro) components:
// they keep the text, fill and sprite the screen would show, for the start to print.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text;
        public TextAlignmentOptions alignment;
        public float fontSize;
        public UnityEngine.Color color;
    }
}
