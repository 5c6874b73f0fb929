/*
 * Finds the main screen's background image, named _Img_Bg.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMain_View 
{
    public Image _Img_Bg;

    public UIMain_View(Transform transform)
    {
        this._Img_Bg = transform.Find("_Img_Bg").GetComponent<Image>();
    }
}
