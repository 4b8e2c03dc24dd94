// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI as a plain UI text component holding its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text;
    }
}
