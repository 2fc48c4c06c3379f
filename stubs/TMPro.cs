// Stand-in for TextMeshPro (TMPro): a UI text that holds its text and face colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public Color32 faceColor = new Color32(255, 255, 255, 255);
    }
}
