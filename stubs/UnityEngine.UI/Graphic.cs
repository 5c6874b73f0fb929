// Stand-in for Unity's UnityEngine.UI graphics: Graphic, MaskableGraphic, Image, RawImage, Text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>The size follows the sprite in Unity; nothing is drawn here.</summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;

        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";

        [SerializeField]
        private Font m_Font;

        /// <summary>Like a Text added in the editor, it starts with the built-in font (Arial).</summary>
        public Font font
        {
            get
            {
                if (m_Font == null)
                {
                    m_Font = new Font();
                    m_Font.name = "Arial";
                }
                return m_Font;
            }
            set { m_Font = value; }
        }
    }
}
