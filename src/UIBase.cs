/*
 * Base window behaviour. Init records the root object and an optional _Tsfm_Window child. Open
 * resets the root, scales the window child up from zero over 0.2 seconds, activates the root and
 * tells UIManager it is on top. Close scales the child back down and hides the window when the
 * tween ends, or hides at once when there is no window child. Close also removes the window type
 * from UIManager's queue.
 */
using UnityEngine;
using DG.Tweening;

public class UIBase : MonoBehaviour
{
    public GameObject Obj;
    private RectTransform rect;


	/// <summary>
	/// Does nothing with go; setup happens in Init.
	/// </summary>
	public UIBase(GameObject go)
	{

	}

    protected UIBase()
    {
    }

    public const float duration = 0.2f;

    public Transform PopupAnimatinoObj;
    public UIType uiType;

	public virtual void Init(Transform transform,UIType uiType)
    {
        Obj = transform.gameObject;
        rect = transform.GetComponent<RectTransform>();

        this.uiType = uiType;
        if (transform.Find("_Tsfm_Window"))
        {
            PopupAnimatinoObj = transform.Find("_Tsfm_Window");
        }

    }

    public virtual void Open(object param)
    {

        // Before Init runs, Obj is null and Open does nothing.
        if (Obj != null)
		{

            if (Obj.transform.localPosition != Vector3.zero)
            {
                Obj.transform.localPosition = Vector3.zero;
            }
            if (Obj.transform.localScale != Vector3.one)
            {
                Obj.transform.localScale = Vector3.one;
            }
            if (PopupAnimatinoObj)
            {
                // Starts at scale zero so the open tween grows the window to full size.
                PopupAnimatinoObj.transform.localScale = Vector3.zero;
                PlayPopupAnimation(true, PopupAnimatinoObj);
            }

            if (!Obj.activeSelf)
            {
                Obj.SetActive(true);
            }

            SingletonBehaviour<UIManager>.inst.SetTopObjHierarchy(uiType, true);

        }

    }

    public virtual void Close()
    {

        if (PopupAnimatinoObj)
        {
            PlayPopupAnimation(false, PopupAnimatinoObj);
        }
        else
        {
            HideWindows();
        }

        // The type leaves the queue immediately. With a window child, though, the object is only
        // hidden 0.2 seconds later, when the tween completes. A type that is not in the queue is
        // logged as an error.
        if (!SingletonBehaviour<UIManager>.inst.GetUITypeQueue.Remove(uiType))
        {
            Debug.LogError(string.Format("GetUITypeQueue 移除<{0}> 失败！", uiType));
        }

    }

    private void HideWindows()
    {
        if (Obj)
        {
            if (Obj.gameObject.activeSelf)
            {
                Obj.gameObject.SetActive(false);
            }
            SingletonBehaviour<UIManager>.inst.SetTopObjHierarchy(uiType, false);
		}
    }


    /// <summary>
    /// Windows播放压缩动画
    /// </summary>
    public void PlayPopupAnimation(bool isOpen, Transform targeTransform)
    {

        Tween doTween;

        if (isOpen)
        {
            doTween = targeTransform.DOScale(1, duration);
            // On completion, the open tween only kills itself.
            doTween.onComplete = () =>
            {
                doTween.Kill(false);
            };
        }
        else
        {
            doTween = targeTransform.DOScale(0, duration);
            // Hiding waits for the shrink to finish, so the window stays visible during the
            // 0.2-second animation.
            doTween.onComplete = () =>
            {
                doTween.Kill(false);
                HideWindows();
            };
        }

        doTween.Play();
    }


}
