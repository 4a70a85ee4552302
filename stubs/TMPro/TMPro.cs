// Stand-in for TextMesh Pro (TMPro, Unity's text package): the text and colours of a TextMeshPro
// (world-space) or TextMeshProUGUI (canvas) label; nothing is laid out or drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public Color32 faceColor = new Color32(255, 255, 255, 255);
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
