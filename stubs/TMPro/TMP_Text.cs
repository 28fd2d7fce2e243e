// Stand-in for TMPro (TextMesh Pro text): text components holding their text and colour; bounds from a plain
// monospace estimate of the text (half the font size per character, one font size per line).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text;
        public float fontSize = 36f;

        public float alpha { get => color.a; set => color.a = value; }

        public Bounds textBounds
        {
            get
            {
                if (string.IsNullOrEmpty(text)) return default;
                var lines = text.Split('\n');
                return new Bounds(Vector3.zero, new Vector3(lines.Max(l => l.Length) * fontSize * 0.5f, lines.Length * fontSize, 0));
            }
        }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
