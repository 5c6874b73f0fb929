/*
 * Holds a target kind and two offset values and, given an offset, applies it either as an
 * orthographic camera size or as the vertical anchored position of a RectTransform; the Canvas
 * kind changes nothing.
 */
using UnityEngine;

public class AutoAdaptiveUI : MonoBehaviour
{
    public enum AdaptiveType
    {
        Canvas,
        Camera,
        RectTransform
    }
    public AdaptiveType   curAdaptiveType;

    public float    offset_IphoneX;
    public float    offset_Iphone5;


    private void Start()
    {
    }

    void SetAdaptiveValue(float offset)
    {
        switch (curAdaptiveType)
        {
            case AdaptiveType.Camera:
                transform.GetComponent<Camera>().orthographicSize = offset;
                break;
            case AdaptiveType.RectTransform:
                // X is set to 0, so any horizontal anchored position is overwritten along with the
                // vertical one.
                transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,offset);
                break;
            case AdaptiveType.Canvas:
                break;
            default:
                break;
        }
    }
	
}
