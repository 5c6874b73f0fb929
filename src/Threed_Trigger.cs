/*
 * Makes the 3D vending machine tappable through the EventSystem. ActiveEffect switches the reward
 * state: a coin string shows the effect prefab with that text, starts the animator and allows
 * clicks, while null or an empty string hides them and blocks clicks. A click, when allowed, calls
 * callBack after logging the vending-machine event, and calls the speed-up callback, with haptics
 * if the setting is on. Losing app focus calls the same two callbacks, but without the event or
 * the haptics. The drag and enter/exit handlers do nothing, apart from OnEndDrag clearing isDrag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class Threed_Trigger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private EventSystem eventSystem;
    private StandaloneInputModule standaloneInputModule;
    private BoxCollider boxCollider;
    private Handler callBack_TouchSpeedUp;
    public Handler callBack;

    /// <summary>
    /// This flag gates both the click callbacks and the focus-loss callbacks.
    /// AddListener_TouchSpeedUp sets it to true, and every ActiveEffect call rewrites it.
    /// </summary>
    private bool canOnClick;

    private Animator vendingAnimator;
    private GameObject effectObj;
    private TextMeshPro textMeshPro;
    private const string VendingEffectPrefabName = "effect_VendingEffect";
    private Animator GetVendingAnimator
    {
        get
        {
            if (!vendingAnimator)
            {
                // This needs a child named "Street_02_soda" that has an Animator. Without that
                // child, Find returns null and GetComponent throws.
                vendingAnimator = transform.Find("Street_02_soda").GetComponent<Animator>();
            }
            return vendingAnimator;
        }
    }
    private GameObject GetEffectObj
    {
        get
        {
            if (!effectObj)
            {
                // The effect is created once and then cached. If the prefab is missing, the error
                // is logged, null is returned and nothing is cached, so the next call tries the
                // load again.
                GameObject go = LoadAssetManager.inst.LoadPrefab(VendingEffectPrefabName, LoadAssetManager.PrefabConfigDataType.Game);
                if (!go)
                {
                    Debug.LogError("没有找到<effect_VendingEffect>预制体！");
                    return null;
                }
                effectObj = Instantiate(go, transform);
                effectObj.transform.localPosition = Vector3.zero;
                effectObj.transform.localRotation = new Quaternion();

                // The input components are added when the effect is first made, so the object can
                // be clicked from then on.
                AddComponent();
            }
            return effectObj;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // Both callbacks get null, as on a click, but with no analytics event and no haptics.
            if (callBack != null && canOnClick)
            {
                callBack.Invoke(null);
            }
            if (callBack_TouchSpeedUp != null && canOnClick)
            {
                callBack_TouchSpeedUp.Invoke(null);
            }
        }
    }

    private void AddComponent()
    {
        // Each guard checks the cached field rather than the object, so repeated calls from this
        // class don't add duplicate components.
        if (!eventSystem)
        {
            eventSystem = gameObject.AddComponent<EventSystem>();
        }
        if (!standaloneInputModule)
        {
            standaloneInputModule = gameObject.AddComponent<StandaloneInputModule>();
        }
        if (!boxCollider)
        {
            // Pointer events on a 3D object are raycast against a collider, and this is the
            // collider they hit.
            boxCollider = gameObject.AddComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// This replaces any earlier speed-up callback and allows clicks at once, before any effect is
    /// shown.
    /// </summary>
    public void AddListener_TouchSpeedUp(Handler callBack)
    {
        AddComponent();
        callBack_TouchSpeedUp = callBack;

        canOnClick = true;
    }

    public void ActiveEffect(string coinValue = null)
    {
        if (!textMeshPro)
        {
            textMeshPro = GetEffectObj.transform.Find("TextMeshPro").GetComponent<TextMeshPro>();
        }

        // For example, "120" sets the text, shows the effect, starts the animator and allows
        // clicks. Null or "" hides the effect, stops the animator and blocks clicks, and leaves
        // the old text in place.
        bool hasCoinValue = !string.IsNullOrEmpty(coinValue);

        if (hasCoinValue)
        {
            textMeshPro.text = AuHelper.TryStringToString(coinValue);
        }

        canOnClick = hasCoinValue;

        // The current state is compared first, so SetActive and the animator switch run only when
        // something changes.
        if (GetEffectObj.gameObject.activeSelf != hasCoinValue)
        {
            GetEffectObj.gameObject.SetActive(hasCoinValue);
        }

        if (GetVendingAnimator.enabled != hasCoinValue)
        {
            GetVendingAnimator.enabled = hasCoinValue;
        }
    }

    private Vector3 targetScreenPoint;
    private Vector3 offset;
    bool isDrag;

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (callBack != null && canOnClick)
        {
            AuHelper.MtTack(FileName.MT_EVENT_VENDINGMACHINE);
            callBack.Invoke(null);
        }
        if (callBack_TouchSpeedUp != null && canOnClick)
        {
            // Haptics play only on the speed-up path, and only when the player's setting allows
            // it.
            if (GameManager.inst.CurSettingHaptic)
            {
                WJUtils.PlayUIImpactFeedback(1);
            }
            callBack_TouchSpeedUp.Invoke(null);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
    public void OnPointerExit(PointerEventData eventData)
    {
    }
    private bool CheckGameObject()
    {
        return false;
    }
}
