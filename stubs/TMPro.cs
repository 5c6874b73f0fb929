// Stand-in for the TextMesh Pro package (TMPro): TextMeshPro text and its alignment.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        CenterGeoAligned = 4610
    }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
    }

    /// <summary>Text drawn in the 3D scene.</summary>
    public class TextMeshPro : TMP_Text { }
}
