// Plain stand-in for Unity's UI image and TextMesh Pro's text, written here: each holds what a
// frame would draw.
namespace UnityEngine.UI
{
    public class Image : Behaviour { public float fillAmount = 1; }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour { public string text = ""; }
}
