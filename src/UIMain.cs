/*
 * Main screen that builds its view in the constructor, after UIBase(go) runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMain : UIBase
{
    private UIMain_View view;


    public UIMain(GameObject go) : base(go)
    {
        this.view = new UIMain_View(transform);
    }
}
