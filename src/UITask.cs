/*
 * Drives a task panel. Init builds the view, sets two fixed labels from language keys and wires
 * the reward button. Open subscribes FlushUI to Refresh_Task_UI before refreshing once. FlushUI
 * closes the panel once the task is complete; otherwise it shows the description and reward and
 * sets the button's clickability and sprite. Close removes the same listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITask: UIBase
{
	UITask_View view;

	/// <summary> 金币特效 </summary>
	ParticleSystem[] particleSystems_RewardCoin;

	public override void Init(Transform transform, UIType uiType)
	{
		view = new UITask_View(transform);
		base.Init(transform, uiType);
		view._Text_RewardTypeName.text = ConfigManager.inst.GetLanguage("64");
		view._Text_BtnGetReward.text = ConfigManager.inst.GetLanguage("47");
		view._Btn_GetReward.onClick.AddListener(OnGetReward);
	}

	void OnGetReward()
	{
		TaskManager.inst.GetReward();
		ShowEffect_RewardCoin();
	}

	void ShowEffect_RewardCoin()
	{
		// The particle systems are collected on the first play only and reused afterwards.
		if (particleSystems_RewardCoin == null)
		{
			particleSystems_RewardCoin = view._Tsfm_RewardCoinEffect.GetComponentsInChildren<ParticleSystem>();
		}
		foreach (var item in particleSystems_RewardCoin)
		{
			item.Play();
		}
	}

	public override void Open(object param)
	{
		base.Open(param);
		//监听任务刷新
		EventManager.inst.AddListener("Refresh_Task_UI", FlushUI);
		FlushUI(null);
	}

	public void FlushUI(object _null)
	{
		// Closing also removes the refresh listener, and none of the fields below are written.
		if (TaskManager.inst.IsComplete)
		{
			Close();
			return;
		}
		view._Text_Describe.text = TaskManager.inst.GetCurDescribe;
		// A failed conversion is only logged; the label still receives the out value.
		if (!AuHelper.TryStringToString(TaskManager.inst.GetCurRewardValue, out var curRewardValueText))
		{
			Debug.LogError($"<{TaskManager.inst.GetCurRewardValue}> 字符转化失败!~");
		}
		view._Text_RewardValue.text = curRewardValueText;


		var spName = "btn_get2";
		var isCanGet = false;
		//是否可以领取奖励
		if (TaskManager.inst.IsCanGet)
		{
			spName = "btn_get";
			isCanGet = true;
		}
		view._Btn_GetReward.enabled = isCanGet;
		// The sprite is loaded only when absent or named differently, so repeated refreshes in an
		// unchanged state skip the load.
		if (!view._Img_BtnGetRewardBg.sprite || view._Img_BtnGetRewardBg.sprite.name != spName)
		{
			view._Img_BtnGetRewardBg.sprite = LoadAssetManager.inst.LoadUISprite(spName);
		}
	}

	public override void Close()
	{
		EventManager.inst.RemoveListener("Refresh_Task_UI", FlushUI);
		base.Close();
	}
}
