/*
 * Lifts its object above the Centre UI layer on demand and puts it back afterwards. Activating
 * ensures the object is active, enables a Canvas (added if missing) that overrides sorting at one
 * above the Centre layer's order, and enables a GraphicRaycaster so the raised object still
 * receives clicks. Deactivating only resets the sort order to 0 and turns override sorting off.
 * The object, the Canvas and the raycaster stay active and enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGameTopObjComponent : MonoBehaviour
{
    private GraphicRaycaster graphicRaycaster;

    private GraphicRaycaster GetGraphicRaycaster
    {
        get
        {
            if (!graphicRaycaster)
            {
                if (!gameObject.GetComponent<GraphicRaycaster>())
                {
                    graphicRaycaster = gameObject.AddComponent<GraphicRaycaster>();
                }
                else
                {
                    graphicRaycaster = gameObject.GetComponent<GraphicRaycaster>();
                }
            }
            return graphicRaycaster;
        }
    }


    private Canvas canvas;

    private Canvas GetCanvas
    {
        get
        {
            if (!canvas)
            {
                if (!gameObject.GetComponent<Canvas>())
                {
                    canvas = gameObject.AddComponent<Canvas>();
                }
                else
                {
                    canvas = gameObject.GetComponent<Canvas>();
                }
            }
            return canvas;
        }
    }

    /// <summary>
    /// The public entry point; the bool picks between the two private overloads.
    /// </summary>
    public void OnActive(bool isActive)
    {
        if (isActive)
        {
            OnActive();
        }
        else
        {
            OnKill();
        }
    }

    private void OnActive()
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }


        if (!GetGraphicRaycaster.enabled)
        {
            GetGraphicRaycaster.enabled = true;
        }

        if (!GetCanvas.enabled)
        {
            GetCanvas.enabled = true;
        }
        if (!GetCanvas.overrideSorting)
        {
            GetCanvas.overrideSorting = true;
        }
        // The order is recomputed on every activation, so a change in the Centre layer's order is
        // picked up the next time.
        int order = SingletonBehaviour<UIManager>.inst.GetUISortingOrder(UILayer.Centre) + 1;
        if (GetCanvas.sortingOrder != order)
        {

            GetCanvas.sortingOrder = order;
        }
    }

    /// <summary>
    /// The object is not deactivated here, so it stays visible at its parent's sorting.
    /// </summary>
    private void OnKill()
    {



        if (GetCanvas.sortingOrder != 0)
        {
            GetCanvas.sortingOrder = 0;
        }
        if (GetCanvas.overrideSorting)
        {
            GetCanvas.overrideSorting = false;
        }
    }
}
