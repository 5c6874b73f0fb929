/*
 * Shows a floating text effect. The prefab is instantiated under the given parent on the first
 * Show and then reused, displaying the message at the target position for showTime seconds through
 * TimeHelper. Kill hides it again and hands this object to the callback. EffectInfo carries the
 * values for one show.
 */
using UnityEngine;
using TMPro;

public class EffectControlBase
{


    Transform transform = null;
    TextMeshPro text = null;
    
    Handler callBack = null;
    string uid = null;
    Transform parent = null;
    
    public EffectControlBase(string uid, Transform parent)
    {
        this.uid = uid;
        this.parent = parent;
    }


    private void InstantiateEffectControlBase(string prefabName)
    {
        GameObject prefab = LoadAssetManager.inst.LoadPrefab(prefabName, LoadAssetManager.PrefabConfigDataType.Game);
        if (!prefab)
        {
            Debug.LogError("<" + prefabName + ">配置表出错！");
            return;
        }

        GameObject gameObject = GameObject.Instantiate(prefab,parent);
        transform = gameObject.transform;
        transform.name = uid;

        // The text component is optional; prefabs without a TextMeshPro child show no message.
        if (transform.GetComponentInChildren<TextMeshPro>())
        {
            text = transform.GetComponentInChildren<TextMeshPro>();
        }

        

        if (transform.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }
    }




    /// <summary>
    /// 当前预制播放动作！
    /// </summary>
    public void Show(EffectInfo info, Handler callBack)
    {
        if (!transform)
        {
            // prefabName is used only on the first Show; later calls reuse that instance whatever
            // prefab they name.
            InstantiateEffectControlBase(info.prefabName);
        }


        // A Show while the effect is visible is ignored, so the running timer and its callback are
        // kept.
        if (!transform.gameObject.activeSelf)
        {
            this.callBack = callBack;
            transform.position = info.targetPosition;
            transform.localScale = Vector3.one;
            

            if (text)
            {

                text.text = info.message;
                if(text.alignment != TextAlignmentOptions.CenterGeoAligned)
                {
                    text.alignment = TextAlignmentOptions.CenterGeoAligned;
                }
            }
            transform.gameObject.SetActive(true);

            // The timer is keyed by the object's name, which is the uid given at construction.
            SingletonBehaviour<TimeHelper>.inst.PlayTime(transform.name, info.showTime, param => { Kill(); });
        }
    }





    private void Kill()
    {
        if (this.callBack != null)
        {
            this.callBack.Invoke(this);
        }
        
        if (transform.gameObject.activeSelf)
        {
            transform.gameObject.SetActive(false);
        }
    }


}

public class EffectInfo
{
    public string message;
    public float showTime;
    public string prefabName;
    public Vector3 targetPosition;
    public Quaternion targetRotation;
    
}
