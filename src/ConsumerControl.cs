/*
 * Represents one spawned consumer in the scene. The constructor picks a random unlocked
 * ConsumerAttribute from ConsumerManager, instantiates its model under the shared container and
 * reads the output coefficient from ConfigConsumer. GetCurOutputValue turns the chapter's current
 * output for that attribute into a decimal scaled by the tutor bonus and the ad multiplier. Output
 * credits that amount as coins plus experience and dispatches a coin effect event. Kill tears the
 * instance down, while ConsumerManager removes it from its dictionary.
 */
using TMPro;
using UnityEngine;
using Consumer;



public class ConsumerControl :ConsumerBase
{

    /// <summary>
    /// Set by ConsumerManager.CreateConsumerObj right after construction; Kill calls into it.
    /// </summary>
    public Actor actor;


    const string animNameOutPut = "play";
    private string consumerID;
    





    private ConsumerAttribute consumerAttribute;

    private int ads2Multiplying;

    const float expValueBase = 10f;


    public ConsumerControl(string uid)
    {
        ChapterControl curChapterControl = ChapterManager.inst.GetCurChapterControl;

        consumerAttribute = ConsumerManager.inst.GetCreateConsumer_Random;


        GameObject prefab = LoadAssetManager.inst.LoadPrefab(consumerAttribute.GetModelID, LoadAssetManager.PrefabConfigDataType.Game);

        if(prefab)
        {
            transform = GameObject.Instantiate(prefab).transform;

            transform.gameObject.name = uid;

            transform.SetParent(ConsumerManager.inst.GetGameObjectParent);

        }
        else
        {
            Debug.LogError("当前id<" + consumerAttribute.GetModelID + "> 再配置表中找不到对应的GameObject ! ");
        }

        // soleID is this instance's uid, while consumerID is the config row ID taken from the
        // chosen attribute.
        this.soleID = uid;

        consumerID = consumerAttribute.soleID;

        var config = ConfigConsumer.Tem(consumerID);
        if (config is null)
        {
            Debug.LogError(consumerID + " not get config !!!");
            return;
        }

        outputCoefficient = config.output;
    }











    public decimal GetCurOutputValue
    {
        get
        {
            string value = null;
            ChapterControl chapterControl = ChapterManager.inst.GetCurChapterControl;

            if(chapterControl == null)
            {
                Debug.LogError("chapterControl  is null  !!");
                return 0;
            }
            
            // The chapter control is asked for the value keyed by the attribute's GetOutputValueUp
            // as text; any failure in this chain yields 0.
            if (!chapterControl.GetCurOutput(consumerAttribute.GetOutputValueUp.ToString(),out value))
            {
                Debug.LogError("读取当前产出数值失败！");
                return 0;
            }

            decimal outputValue;
            if(!decimal.TryParse(value,out  outputValue))
            {
                Debug.LogError("<" + value + "> 这个值转化失败！");
                return 0;
            }

            decimal extraValue = TutorManager.inst.GetValueExtra(TutorManager.ExtraValueType.ConsumerOutput);

            


            // Example: a stored output of "100", a tutor extra of 1.5 and an active gift-bag ad
            // give 100 * 1.5 * 2 = 300.
            outputValue = outputValue * extraValue * Ads2Multiplying;

            return outputValue;
        }
    }


    public int Ads2Multiplying
    {
        get { 
            AdsItemBase adsItemBase = null;

            // Output is doubled only while the gift-bag ad item exists and is Active; in every
            // other case the factor is 1.
            if (AdsManager.inst.GetAdsControlItem(AdsType.GiftBag, out adsItemBase))
            {
                if(adsItemBase.state != AdsState.Active)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }

            return 1; }
    }





    public bool Output(out string outputValue)
    {
        outputValue = null;

        string value = "";
        // Read once, so the floating text and the credited coins use the same amount.
        decimal output = GetCurOutputValue;

        if (!AuHelper.TryStringToString(output.ToString(),out value))
        {
            Debug.LogError("<GetCurOutputValue> 这个值转化失败！");
            return false;
        }


        //输出产出的特效
        EffectInfo info = new EffectInfo()
        {
            message = value,
            showTime = 1,
            prefabName = "effect_RewardCoin",
            targetPosition = new Vector3(this.transform.position.x, 1.5f, this.transform.position.z),
            targetRotation = Quaternion.Euler(0, -45, 0)
        };

        SingletonTemplate<EventManager>.inst.Dispatch("SHOW_CONSUMER_EFFECT_OUTPUT_COIN", info);




        ChapterManager.inst.GetCurChapterControl.AddCoin = output.ToString();

        // Experience is the base 10 times the attribute's GetExpValueUp, so 3 gives "30".
        ChapterManager.inst.GetCurChapterControl.AddExp = (expValueBase * consumerAttribute.GetExpValueUp).ToString();


        return true;
    }



    /// <summary>
    /// 干掉当前这个球
    /// </summary>
    public void Kill()
    {
        consumerAttribute = null;
        this.soleID = null;
        this.consumerID = null;
        this.outputCoefficient = null;
        // Hidden first because GameObject.Destroy only takes effect after the current update loop.
        transform.gameObject.SetActive(false);


        actor.Kill();
        actor = null;

        GameObject.Destroy(this.transform.gameObject);

        transform = null;
        


    }



}
