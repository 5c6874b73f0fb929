/*
 * Extends the UI Button so a left press on an interactable button plays a shared click sound,
 * optionally gives haptic feedback and raises an extra pointer-down event before release. Most
 * overrides only call the base. On Start it switches the transition to Animation, adds an Animator
 * with a loaded controller when none exists, and makes sure an Image is the target graphic but
 * fully transparent, so the visuals come from the animation.
 */
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(ButtonHaptic))]
public class Button_Au : Button
{
    private Animator	_animator;

	public ButtonClickedEvent callBackOnPointerDown;

    //===========================================================

    public override bool IsActive()
    {
		return base.IsActive();
    }

    public override void OnMove(AxisEventData eventData)
    {
        base.OnMove(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // The base handler runs first in every case; the sound, haptic and event are skipped for
        // disabled buttons and for right or middle clicks.
        if (!IsInteractable() || eventData.button != PointerEventData.InputButton.Left) return;
        Common.PlaySoundEffect("Common:button");
		if( GameManager.inst.CurSettingHaptic ){ WJUtils.PlayUIImpactFeedback(1); }
        //--------点击事件-------------
        callBackOnPointerDown?.Invoke();
        //---------------------------
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }

    /// <summary>
    /// 当脚本实例被载入时调用，可以用于取得引用位置组件等
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 当脚本实例被销毁时调用
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// 当脚本被启用之后调用，可用于需要重置动画的状态时
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// 当调用Awake方法之后，游戏第一帧之前调用
    /// </summary>
    protected override void Start()
    {
        base.Start();
        transition = Transition.Animation;
        //auto add script
        if( !gameObject ){ return; }
		// Only added when the GameObject has no Animator at all, so an existing Animator and its
		// controller are kept; _animator is assigned only in this branch.
		if( !_animator && !gameObject.GetComponent<Animator>() ){
			_animator = gameObject.AddComponent<Animator>();
            _animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("UI/Animation/Btn_Base");
		}

        //Transparent Btn
        if( !image ){
			if( transform.GetComponent<Image>() ){
				image = transform.GetComponent<Image>();
			}
			else{
            	image = gameObject.AddComponent<Image>();
			}
        }
        Color tempColor = image.color;
        // Only alpha is changed to 0, keeping RGB, so the Image remains the button's graphic while
        // drawing nothing.
        image.color = new Color(tempColor.r,tempColor.g,tempColor.b,0 );
    }
}
