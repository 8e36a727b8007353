// Stand-in for TextMeshPro (namespace TMPro): text components that hold their text and draw nothing.
using UnityEngine;

namespace TMPro {
    public enum TextAlignmentOptions {
        TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight
    }

    public class TMP_Text : MonoBehaviour {
        public string text = string.Empty;
        public Color color = Color.white;
        public float fontSize = 36;
        public TextAlignmentOptions alignment;

        public void SetText(string sourceText) {
            text = sourceText;
        }
    }

    public class TextMeshPro : TMP_Text {
    }

    public class TextMeshProUGUI : TMP_Text {
    }
}
