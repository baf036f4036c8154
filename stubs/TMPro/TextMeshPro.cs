// Stand-in for TextMesh Pro's 3D text component (TMPro.TextMeshPro).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
