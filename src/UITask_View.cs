/*
 * Looks up the task panel's widgets once, by fixed paths under the Down node of the given root,
 * and exposes them as public fields for UITask.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITask_View { 
	/* _Text_Describe */  //type: Text 
	public Text _Text_Describe;
	/* _Text_RewardTypeName */  //type: Text 
	public Text _Text_RewardTypeName;
	/* _Text_RewardValue */  //type: Text 
	public Text _Text_RewardValue;
	/* _Btn_GetReward */  //type: Button 
	public Button _Btn_GetReward;
	/* _Img_BtnGetRewardBg */  //type: Image 
	public Image _Img_BtnGetRewardBg;
	/* _Text_BtnGetReward */  //type: Text 
	public Text _Text_BtnGetReward;
	/* _Tsfm_RewardCoinEffect */  //type: Transform 
	public Transform _Tsfm_RewardCoinEffect;

	/// <summary>
	/// A missing path makes Find return null, so the chained GetComponent calls throw, while the
	/// effect Transform alone would only stay null.
	/// </summary>
	public UITask_View(Transform transform) { 
		_Text_Describe = transform.Find("Down/_Text_Describe").GetComponent<Text>();
		_Text_RewardTypeName = transform.Find("Down/_Text_RewardTypeName").GetComponent<Text>();
		_Text_RewardValue = transform.Find("Down/_Text_RewardValue").GetComponent<Text>();
		_Btn_GetReward = transform.Find("Down/_Btn_GetReward").GetComponent<Button>();
		// The background image and label are children of the button node.
		_Img_BtnGetRewardBg = transform.Find("Down/_Btn_GetReward/_Img_BtnGetRewardBg").GetComponent<Image>();
		_Text_BtnGetReward = transform.Find("Down/_Btn_GetReward/_Text_BtnGetReward").GetComponent<Text>();
		_Tsfm_RewardCoinEffect = transform.Find("Down/_Tsfm_RewardCoinEffect");
    }
}
