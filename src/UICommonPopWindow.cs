/*
 * Runs a reusable confirm dialog that also works as a text prompt. Open copies a
 * UICommonPopWindowInfo into the view and stores its handler; each of the three buttons reports an
 * outcome through that handler and then closes the window. Close detaches the input listener that
 * Open attached. A message of exactly "input" switches to prompt mode, where results are strings
 * or null instead of booleans.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UICommonPopWindow : UIBase
{
    private UICommonPopWindow_View view;
    private Handler callBack;
    private bool isInput;
    private string targetValue;
    public override void Init(Transform transform, UIType uiType)
    {
        view = new UICommonPopWindow_View(transform);

        base.Init(transform, uiType);

        // Back and Cancel report the same result: null in prompt mode, false otherwise. With no
        // handler set, they only close.
        view._Btn_Back.onClick.AddListener(() =>
        {
            if (callBack != null)
            {
                if (isInput)
                {
                    callBack(null);
                }
                else
                {
                    callBack(false);
                }
            }

            Close();
        });
        view._Btn_Cancel.onClick.AddListener(() =>
        {
            if (callBack != null)
            {
                if (isInput)
                {
                    callBack(null);
                }
                else
                {
                    callBack(false);
                }
            }
            Close();
        });
        // In prompt mode Ok reports the last text seen by InputOnValueChanged; otherwise it
        // reports true. The handler runs before Close, so it sees the window still open, and if
        // the handler throws, Close is skipped.
        view._Btn_Ok.onClick.AddListener(() =>
        {
            if (callBack != null)
            {
                if (isInput)
                {
                    callBack(targetValue);
                }
                else
                {
                    callBack(true);
                }
            }
            Close();
        });
    }

    public override void Open(object param)
    {
        try
        {
            // A param of any other type gives a null info, so the next line throws; the catch logs
            // and rethrows, and base.Open is never reached.
            UICommonPopWindowInfo info = param as UICommonPopWindowInfo;
            view._Text_Title.text = info.title;

            // In prompt mode the message text keeps its previous value, and the input group is
            // shown instead.
            isInput = info.message == "input";
            if (!isInput)
            {
                view._Text_message.text = info.message;
            }

            if (view._GO_Input.gameObject.activeSelf != isInput)
            {
                view._GO_Input.gameObject.SetActive(isInput);
            }

            view._Text_Ok.text = info.textBtnName_Ok;
            view._Text_Cance.text = info.textBtnName_Cancel;

            // The listener is added on every Open and removed in Close, so each opening pairs with
            // one Close. targetValue is not cleared, so before the field changes, Ok passes the
            // text from an earlier opening, or null the first time.
            view._InputField_Content.onValueChanged.AddListener(InputOnValueChanged);

            callBack = info.callBack;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            throw;
        }

        base.Open(param);
    }

    // 输入框修改值
    private void InputOnValueChanged(string number)
    {
        targetValue = number;
    }

    public override void Close()
    {
        view._InputField_Content.onValueChanged.RemoveListener(InputOnValueChanged);
        base.Close();
    }
}
