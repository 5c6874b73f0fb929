/*
 * Wraps the object's Animator: triggers go through a lazily cached reference, and two
 * parameterless methods forward to the completion and update handlers, passing null.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Animator_Au : MonoBehaviour {
    public	Animator						animator;

	public Handler					onComplete;
	public Handler					onUpdate;

	//============================================================================================================
	public Animator GetAnimator{
		get{
			if( !animator ){
				animator = GetComponent<Animator>();
			}
			return animator;
		}
	}
	public bool SetTrigger( string value ){
		// Returns false instead of firing when no Animator can be found, so callers can tell the
		// trigger was not sent.
		if( !GetAnimator ){
			return false;
		}
		GetAnimator.SetTrigger(value);

		return true;
	}

	//-------------------------动画回调函数-----------------------------------------
	public void CallBack_OnComplete_Au(){
		onComplete?.Invoke(null);
	}
	public void CallBack_OnUpdate_Au(){
		onUpdate?.Invoke(null);
	}
}
