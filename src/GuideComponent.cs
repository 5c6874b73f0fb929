/*
 * Marks a UI object as one tutorial step, identified by guideIndex, that is lifted above the Guide
 * UI layer while that step runs. On Start it asks GuideManager whether a guide is currently
 * triggered and, if so, activates itself with the manager's current index. Activating gives the
 * object its own Canvas that overrides sorting at one above the Guide layer's order, plus a
 * GraphicRaycaster so its children still get clicks. It also routes the child Button's click back
 * to GuideManager.OnMethod with this step's index. OnKill undoes the sorting and unhooks the
 * click. The lazy getters add the Canvas and raycaster when the object lacks them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuideComponent : MonoBehaviour
{
    public int guideIndex;
    CommonEnum.GuideType guideType;
    CommonEnum.GuideMethodType guideMethodType;
    CommonEnum.GuideTriggerType guideTriggerType;
    private GraphicRaycaster graphicRaycaster;

    /// <summary>
    /// Unity's bool check on the cached field is also false for a destroyed component, so the
    /// raycaster is looked up again or re-added in that case.
    /// </summary>
    public GraphicRaycaster GetGraphicRaycaster
    {
        get
        {
            if (!graphicRaycaster)
            {
                if (!this.gameObject.GetComponent<GraphicRaycaster>())
                {
                    graphicRaycaster = this.gameObject.AddComponent<GraphicRaycaster>();
                }
                else
                {
                    graphicRaycaster = this.gameObject.GetComponent<GraphicRaycaster>();
                }
            }
            return graphicRaycaster;
        }
    }

    private Canvas canvas;
    public Canvas GetCanvas
    {
        get
        {
            if (!canvas)
            {
                if (!this.gameObject.GetComponent<Canvas>())
                {
                    canvas = this.gameObject.AddComponent<Canvas>();
                }
                else
                {
                    canvas = this.gameObject.GetComponent<Canvas>();
                }
            }
            return canvas;
        }
    }

    private Button button;
    public Button GetButton
    {
        get
        {
            if (!button)
            {
                // GetComponentInChildren also searches this object itself, and it may find no
                // Button, which is why every use goes through ?.
                button = this.transform.GetComponentInChildren<Button>();
            }
            return button;
        }
    }

    private void Start()
    {
        bool isActive = SingletonBehaviour<GuideManager>.inst.GetCurIsTrigger;

        if (isActive)
        {
            OnActive(SingletonBehaviour<GuideManager>.inst.GetCurGuideIndex);
        }
    }

    void OnClick()
    {
        SingletonBehaviour<GuideManager>.inst.OnMethod(this.guideIndex);
    }

    public void OnActive(int index = -1)
    {
        // An index of -1 makes any component respond; any other index is ignored unless it equals
        // this component's guideIndex.
        if (index != -1 && index != guideIndex)
        {
            return;
        }
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        // Removing before adding keeps exactly one OnClick listener when OnActive runs several
        // times for the same step.
        GetButton?.onClick.RemoveListener(OnClick);
        GetButton?.onClick.AddListener(OnClick);
        GetGraphicRaycaster.enabled = true;
        GetCanvas.enabled = true;
        GetCanvas.overrideSorting = true;
        // Adding one places this canvas just above everything sorted at the Guide layer's order.
        GetCanvas.sortingOrder = SingletonBehaviour<UIManager>.inst.GetUISortingOrder(UILayer.Guide) + 1;
    }

    public void OnKill(int index = -1)
    {
        if (index != -1 && index != guideIndex)
        {
            return;
        }
        // Only sorting and the click are undone; the Canvas, the raycaster and the object's active
        // state stay as OnActive left them.
        GetCanvas.sortingOrder = 0;
        GetCanvas.overrideSorting = false;
        GetButton?.onClick.RemoveListener(OnClick);
    }
}
