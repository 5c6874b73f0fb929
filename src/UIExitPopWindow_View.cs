/*
 * Caches the exit window's title, content text and two buttons with their labels, all looked up
 * under _Tsfm_Window from the prefab root; a missing node makes its GetComponent call throw in the
 * constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class UIExitPopWindow_View
{
	public UnityEngine.Transform _Tsfm_Window;//1
	public UnityEngine.UI.Text _Text_Title;//2
	public UnityEngine.UI.Text _Text_Content;//2
	public UnityEngine.UI.Button _Btn_Exit;//2
	public UnityEngine.UI.Text _Text_Exit;//3
	public UnityEngine.UI.Button _Btn_Cancel;//2
	public UnityEngine.UI.Text _Text_Cancel;//3	
	public UIExitPopWindow_View(Transform transform)
	{
      _Tsfm_Window=transform.Find("_Tsfm_Window");
      _Text_Title=transform.Find("_Tsfm_Window/_Text_Title").GetComponent<UnityEngine.UI.Text>();
      _Text_Content=transform.Find("_Tsfm_Window/_Text_Content").GetComponent<UnityEngine.UI.Text>();
      // Each label lives under its own button, so renaming a button node also breaks the label
      // path below it.
      _Btn_Exit=transform.Find("_Tsfm_Window/_Btn_Exit").GetComponent<UnityEngine.UI.Button>();
      _Text_Exit=transform.Find("_Tsfm_Window/_Btn_Exit/_Text_Exit").GetComponent<UnityEngine.UI.Text>();
      _Btn_Cancel=transform.Find("_Tsfm_Window/_Btn_Cancel").GetComponent<UnityEngine.UI.Button>();
      _Text_Cancel=transform.Find("_Tsfm_Window/_Btn_Cancel/_Text_Cancel").GetComponent<UnityEngine.UI.Text>();
	}
}
