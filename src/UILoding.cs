/*
 * Loading screen whose Init only binds its view before the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoding : UIBase
{
    private UILoding_View view;

    public override void Init(Transform transform, UIType uiType)
    {
        this.view = new UILoding_View(transform);

        base.Init(transform, uiType);
    }
}
