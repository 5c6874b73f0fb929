/*
 * Shows a timed message popup. Open writes the text and triggers the pop animation when Init found
 * an Animator. It then schedules Close after 1.5 seconds through a timer named TimingCloseUITip.
 * UITip_View resolves the single message Text under Pop/bg.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITip: UIBase
{
	UITip_View view;
	Animator animator;
	const string animPopName = "pop";

	public UITip(GameObject go): base(go)
	{
		view = new UITip_View(transform);
	}

	public override void Init(Transform transform, UIType uiType)
	{
		view = new UITip_View(transform);
		base.Init(transform, uiType);
		animator = transform.GetComponentInChildren<Animator>();
	}

	public override void Open(object param)
	{
		// A null param falls back to language key 1; any other value is shown through ToString.
		var message = param == null ? ConfigManager.inst.GetLanguage("1") : param.ToString();
		view._Text_Message.text = message;
		base.Open(param);
		
		if (animator)
		{
			animator.SetTrigger(animPopName);
		}
		TimingCloseUI(1.5f);
	}

	private void TimingCloseUI(float time)
	{
		TimeHelper.inst.PlayTime("TimingCloseUITip", time, _null =>
		{
			Close();
		});
	}

	public override void Close()
	{
		base.Close();
	}
}

public class UITip_View {
	/* _Text_Message */  //type: Text 
	public Text _Text_Message;

	public UITip_View(Transform transform) { 
		_Text_Message = transform.Find("Pop/bg/_Text_Message").GetComponent<Text>();
    }
}
