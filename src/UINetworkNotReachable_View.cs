/*
 * Finds the popup's message text at Pop/bg/_Text_Message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINetworkNotReachable_View
{
    public Text _Text_Message;

    public UINetworkNotReachable_View(Transform transform)
    {
        this._Text_Message = transform.Find("Pop/bg/_Text_Message").GetComponent<Text>();
    }
}
