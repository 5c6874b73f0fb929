/*
 * Looks up the loading message text at Pop/bg/_Text_Message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoding_View
{
    public Text _Text_Message;
    public UILoding_View(Transform transform)
    {
        this._Text_Message = transform.Find("Pop/bg/_Text_Message").GetComponent<Text>();
    }
}
