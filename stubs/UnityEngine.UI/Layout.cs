// Stand-in for Unity's UnityEngine.UI scrolling, raycasting and layout: ScrollRect, GraphicRaycaster, layout groups, LayoutRebuilder (nothing is laid out here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour { }

    public class GraphicRaycaster : UIBehaviour { }

    public abstract class LayoutGroup : UIBehaviour { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
