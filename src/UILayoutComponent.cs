/*
 * Puts a UI object on its own sorting layer: the Canvas and GraphicRaycaster are fetched or added
 * lazily and cached, OnActive enables both and sets an overriding sort order taken from UIManager
 * for the configured layer, and OnKill resets the order to 0 and turns override off. OnActive runs
 * on Start and is public so it can be reapplied.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
public class UILayoutComponent : MonoBehaviour
{
    public	UILayer	uiLayout;
	private GraphicRaycaster   graphicRaycaster;
	public GraphicRaycaster GetGraphicRaycaster{
		get{
			if( !graphicRaycaster ){
				if( !gameObject.GetComponent<GraphicRaycaster>() ){
					graphicRaycaster = gameObject.AddComponent<GraphicRaycaster>();
				}
				else{
					graphicRaycaster = gameObject.GetComponent<GraphicRaycaster>();
				}
			}
			return graphicRaycaster;
		}
	}
    private Canvas canvas;
	public Canvas GetCanvas{
		get{
			if( !canvas ){
				if( !gameObject.GetComponent<Canvas>() ){
					canvas = gameObject.AddComponent<Canvas>();
				}
				else{
					canvas = gameObject.GetComponent<Canvas>();
				}
			}
			return canvas;
		}
	}
	
    void Start()
	{
        OnActive();
    }

	public void OnActive(){
        if( !GetGraphicRaycaster.enabled ){
			GetGraphicRaycaster.enabled = true;
        }
        if( !GetCanvas.enabled ){
			GetCanvas.enabled = true;
        }
        if( !GetCanvas.overrideSorting ){
			GetCanvas.overrideSorting = true;
        }
        // Each assignment is guarded by a comparison, so calling OnActive repeatedly writes only
        // values that differ.
        if( GetCanvas.sortingOrder != SingletonBehaviour<UIManager>.inst.GetUISortingOrder(uiLayout) ){
			GetCanvas.sortingOrder = SingletonBehaviour<UIManager>.inst.GetUISortingOrder(uiLayout);
        }
	}

	public void OnKill(){
        if( GetCanvas.sortingOrder != 0 ){
			GetCanvas.sortingOrder = 0;
        }
        if( GetCanvas.overrideSorting ){
			GetCanvas.overrideSorting = false;
        }
	}

}
