/*
 * Keeps the catalogue of in-app purchase SKUs in a static dictionary and turns native purchase
 * messages into calls to game callbacks. Init creates a persistent host object and fills the
 * catalogue from a bundled plist. After that, the native side sends messages to
 * Iap_Native_Callback, and each message is split into an action code, a result code and a SKU id.
 * A sync message reloads a plist the native side wrote to the caches folder; it marks which SKUs
 * the server knows and replaces their prices. Purchase results go through OnPurchaseResult. That
 * method picks the purchase or restore delegate from restoreAction and records non-consumables in
 * PlayerPrefs, where IsSkuPuchased later reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PlistCS;
using UnityEngine;

public class IapManager : MonoBehaviour
{
    /// <summary>
    /// Called at most once per purchase, because OnPurchaseResult sets it back to null after
    /// calling it. A caller has to assign it again before each purchase.
    /// </summary>
    public static PurchaseFinishDelegate purchaseFinishDelegate = null;
    /// <summary>
    /// Unlike the purchase delegate, this one is never cleared, so every restored SKU reported
    /// reaches it.
    /// </summary>
    public static PurchaseFinishDelegate restoreFinishDelegate = null;

    public static IapManager instance = null;

    /// <summary>
    /// Catalogue entry. numericPrice is kept as a string: the digits onward part of the local
    /// price, or the server's number as text.
    /// </summary>
    public class SkuInfo
    {
        public string identifier;
        public bool valid;
        public SkuType skuType;
        public string numericPrice;
        public string currency;
        public string fullPrice;
        public string name;
        public string description;
    }

    public enum SkuType
    {
        Consumable = 100,
        NonConsumable = 200,
        Subscription = 300
    }

    public enum IapCallbackAction
    {
        SyncFinished = 12100,
        PurchaseFinished = 12110,
        RestoreFinished = 12900
    }

    /// <summary>
    /// Native result codes are cast straight to this enum, so the numbers must match what the
    /// native side sends.
    /// </summary>
    public enum IapResult
    {
        Success = 0,
        RepeatedPurchase = 1,
        IOSSandboxSuccess = 2,
        UserCancelled = 100,
        InvalidReceipt = 200,
        InvalidSku = 300,
        Other = 400,
    }

    /// <summary>
    /// Keyed by product id. ReadLocalIapInfo clears and refills it, and ReadRemoteIapInfo updates
    /// it in place.
    /// </summary>
    public static Dictionary<string, SkuInfo> skuInfoDict = new Dictionary<string, SkuInfo>();
    /// <summary>
    /// Shared between the native callback, receipt validation and OnPurchaseResult. It must be set
    /// before a result is reported.
    /// </summary>
    public static string curSkuId = null;
    public static string curTransactionId = null;
    /// <summary>
    /// Chooses which delegate receives a result. InAppPurchase sets it to false and InAppRestore
    /// sets it to true.
    /// </summary>
    public static bool restoreAction = false;

    static readonly string localIapFile = "store/productInfo.plist";
    static string remoteIapFile = "";
    /// <summary>
    /// A PlayerPrefs key is this prefix plus the SKU id, for example "iap_sku_a". Its value is 1
    /// once a non-consumable is owned.
    /// </summary>
    static readonly string iapKeyPrefix = "iap_";

    /// <summary>
    /// These are compared by exact string equality against the validation message.
    /// </summary>
    static readonly string emptyReceiptErrorMsg = "Error code = in_app_arr_empty";
    static readonly string iosSandboxReceiptErrorMsg = "Error code = 21007";
    public void Awake()
    {
        // Runs during AddComponent in Init, so the remote path is set before any sync message can
        // arrive.
        remoteIapFile = WJUtils.GetCachesFolderPath() + "store/productInfo.plist";
    }

    public static void Init()
    {
        if (!instance)
        {
            // Created only once. Unity's bool check on the component also recreates it if the
            // previous object was destroyed.
            instance = new GameObject("__IAP_MANAGER__").AddComponent<IapManager>();
            DontDestroyOnLoad(instance.gameObject);

        }

        Debug.Log("IapManager Init - Instance Creation Finished.");
        
        Debug.Log("IapManager Init - AppsFlyerTracker Callbacsk Finished.");

        SyncIapInfo();
        Debug.Log("IapManager Init - All Finished.");
    }

    static string[] IAP_ACTION_MESSAGE_SEPARATOR = { "##@##" };
    public void Iap_Native_Callback(string param)
    {
        // Example: "12110##@##0##@##sku_a" splits into ["12110","0","sku_a"]. That is
        // PurchaseFinished with result 0 (Success) for SKU sku_a.
        var paramArray = param.Split(IAP_ACTION_MESSAGE_SEPARATOR, StringSplitOptions.None);
        // A message with fewer than two parts is dropped without logging.
        if (paramArray.Length < 2)
        {
            return;
        }

        Debug.Log("IAP_NATIVE_CALLBACK : PARAM : " + param);

        var action = int.Parse(paramArray[0]);
        if (action == (int)IapCallbackAction.SyncFinished)
        {
            ReadRemoteIapInfo();
        } else if (action == (int)IapCallbackAction.PurchaseFinished)
        {
            var result = int.Parse(paramArray[1]);
            curSkuId = paramArray[2];
            
            // Only codes 0, 100 and 400 produce a callback here. Any other purchase result code
            // only updates curSkuId.
            if (result == (int)IapResult.Success)
            {
                OnPurchaseResult(IapResult.Success);
                return;
            } else if (result == (int)IapResult.UserCancelled || result == (int)IapResult.Other)
            {
                OnPurchaseResult((IapResult) result);
            }
        } else if (action == (int)IapCallbackAction.RestoreFinished)
        {
            var result = int.Parse(paramArray[1]);
            curSkuId = paramArray[2];
        }
    }

    public static void SyncIapInfo()
    {
        ReadLocalIapInfo();
    }

    /// <summary>
    /// Expects the plist root to be an array of dictionaries. If one entry lacks a required key,
    /// the method logs and returns, keeping the entries already added and skipping the rest.
    /// </summary>
    static void ReadLocalIapInfo()
    {
        skuInfoDict.Clear();

        var fileContent = WJUtils.ReadStreamingAssetsFileAllText(localIapFile);
        
        // The text is re-encoded as UTF-8 bytes for the Plist parser.
        List<object> skuList = (List<object>)Plist.readPlist(Encoding.UTF8.GetBytes(fileContent));
        foreach (Dictionary<string, object> sl in skuList)
        {
            object obj;

            var itemKey = "productID";
            if (!sl.TryGetValue(itemKey, out obj))
            {
                Debug.LogError("dictkey : <" + itemKey + "> value is null !");
                return;
            }

            var skuId = (string)obj;
            var newSkuInfo = new SkuInfo();
            newSkuInfo.identifier = skuId;
            newSkuInfo.valid = true;
            newSkuInfo.name = "";
            newSkuInfo.description = "";

            itemKey = "productType";
            if (!sl.TryGetValue(itemKey, out obj))
            {
                Debug.LogError("dictkey : <" + itemKey + "> value is null !");
                return;
            }

            string skuTypeStr = (string)obj;
            // productType "1" means consumable and "3" means subscription. Any other value becomes
            // NonConsumable.
            if (skuTypeStr == "1")
            {
                newSkuInfo.skuType = SkuType.Consumable;
            } else if (skuTypeStr == "3")
            {
                newSkuInfo.skuType = SkuType.Subscription;
            }
            else
            {
                newSkuInfo.skuType = SkuType.NonConsumable;
            }
            
            itemKey = "productPrice";
            if (!sl.TryGetValue(itemKey, out obj))
            {
                Debug.LogError("dictkey : <" + itemKey + "> value is null !");
                return;
            }

            var skuPrice = (string) obj;
            newSkuInfo.fullPrice = skuPrice;

            // Currency is inferred only from a leading "￥". Every other price is labelled USD.
            if (newSkuInfo.fullPrice.StartsWith("￥"))
            {
                newSkuInfo.currency = "CNY";
            }
            else
            {
                newSkuInfo.currency = "USD";
            }

            // Counts the leading non-digit characters. Example: "￥6.00" gives i = 1, so
            // numericPrice is "6.00". A price with no digits gives i = length and an empty string.
            int i = 0;
            foreach (char item in newSkuInfo.fullPrice)
            {
                if (item >= '0' && item <= '9')
                {
                    break;
                }

                i++;
            }
            
            newSkuInfo.numericPrice = newSkuInfo.fullPrice.Substring(i);

            // Dictionary.Add throws on a repeated productID.
            skuInfoDict.Add(newSkuInfo.identifier, newSkuInfo);
        }
    }

    /// <summary>
    /// If the native side has not written the file, the catalogue is left exactly as it was.
    /// </summary>
    static void ReadRemoteIapInfo()
    {

        if (!File.Exists(remoteIapFile))
        {
            Debug.LogError("Native Side Failed to Sync Iap Info from Server.");
            return;
        }

        // Every SKU is first marked invalid, so after the loop only SKUs present in the server
        // list are valid.
        foreach (KeyValuePair<string, SkuInfo> kv in skuInfoDict)
        {
            kv.Value.valid = false;
        }


        List<object> skuList = (List<object>)Plist.readPlist(remoteIapFile);
        foreach (Dictionary<string, object> sl in skuList)
        {
            var skuId = (string) sl["productID"];
            if (skuInfoDict.ContainsKey(skuId))
            {
                skuInfoDict[skuId].valid = true;
                // ToString is used because the plist may store this value as a number rather than
                // a string.
                skuInfoDict[skuId].numericPrice = sl["productPriceNumber"].ToString();
                skuInfoDict[skuId].currency = (string) sl["productCurrencyCode"];
                skuInfoDict[skuId].fullPrice = (string) sl["productPrice"];

                if (sl.ContainsKey("productName"))
                {
                    skuInfoDict[skuId].name = (string) sl["productName"];
                } 
                
                if (sl.ContainsKey("productDescription"))
                {
                    skuInfoDict[skuId].description = (string)sl["productDescription"];
                }
            }
            else
            {
                // A SKU that exists only on the server is added with skuType left at the enum
                // default of 0. That value matches no named type, so OnPurchaseResult never
                // records it as owned.
                Debug.LogError("SKU Found in Server but not in Local productInfo.plist");
                var newSkuInfo = new SkuInfo();
                newSkuInfo.identifier = skuId;
                newSkuInfo.valid = true;
                newSkuInfo.numericPrice = sl["productPriceNumber"].ToString();
                newSkuInfo.currency = (string)sl["productCurrencyCode"];
                newSkuInfo.fullPrice = (string)sl["productPrice"];
                if (sl.ContainsKey("productName"))
                {
                    newSkuInfo.name = (string)sl["productName"];
                }

                if (sl.ContainsKey("productDescription"))
                {
                    newSkuInfo.description = (string)sl["productDescription"];
                }
                skuInfoDict.Add(skuId, newSkuInfo);
            }
        }
    }
    
    /// <summary>
    /// Returns null, after logging an error, for an id that is not in the catalogue.
    /// </summary>
    public static SkuInfo GetSkuInfo(string sku)
    {
        if (skuInfoDict.ContainsKey(sku))
        {
            return skuInfoDict[sku];
        }
        Debug.LogError("Sku " + sku + "is Not Found! Please Check Your productInfo.plist file!" );
        return null;
    } 
    
    /// <summary>
    /// The attribute lets native code call this under AOT compilation. The method only sets
    /// restoreAction so the next result goes to purchaseFinishDelegate.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(Action<string>))]
    public static void InAppPurchase(string sku)
    {
        restoreAction = false;
    }
    [AOT.MonoPInvokeCallback(typeof(Action))]
    public static void InAppRestore()
    {
        restoreAction = true;
    }

    /// <summary>
    /// Maps a validation outcome to a result. true gives Success, the empty-receipt message gives
    /// RepeatedPurchase, the 21007 message gives IOSSandboxSuccess, and anything else gives
    /// InvalidReceipt. FinishTransaction runs in every case.
    /// </summary>
    public static void OnReceiptValidataionResult(bool result, string param)
    {
        Debug.Log("Receipt Validation Callback. Current SKU : " + curSkuId + ", Result : " + result + ", Msg : " + param);

        if (result)
        {
            OnPurchaseResult(IapResult.Success);

            Debug.Log("Receipt Validation Success : " + param);
        } else if (param.Equals(emptyReceiptErrorMsg))
        {
            Debug.Log("Receipt Validation Failed : Empty Receipt - RepeatedPurchase.");
            OnPurchaseResult(IapResult.RepeatedPurchase);
        } else if (param.Equals(iosSandboxReceiptErrorMsg))
        {
            Debug.Log("Receipt Validation Faile : iOS Sandbox Purchase.");
            OnPurchaseResult((IapResult.IOSSandboxSuccess));
        }
        else
        {
            Debug.Log("Receipt Validation Failed. Invalid Receipt.");
            OnPurchaseResult(IapResult.InvalidReceipt);
        }

        FinishTransaction();
    }

    static void OnPurchaseResult(IapResult result)
    {
        if (!restoreAction && purchaseFinishDelegate != null)
        {
            purchaseFinishDelegate(curSkuId, result);
            purchaseFinishDelegate = null;
        } else if (restoreAction && restoreFinishDelegate != null)
        {
            restoreFinishDelegate(curSkuId, result);
        }

        // RepeatedPurchase is recorded too, so an item already owned is still marked in
        // PlayerPrefs. IOSSandboxSuccess is not recorded. curSkuId must be a key in skuInfoDict
        // here.
        if (result == IapResult.Success || result == IapResult.RepeatedPurchase)
        {
            if (skuInfoDict[curSkuId].skuType == SkuType.NonConsumable)
            {
                Debug.Log("Record Non-Consumable Purchase Status.");
                PlayerPrefs.SetInt(iapKeyPrefix + curSkuId, 1);
            }
        }
    }

    public static void FinishTransaction()
    {
        
    }

    /// <summary>
    /// True only for SKUs that OnPurchaseResult stored, which means non-consumables.
    /// </summary>
    public static bool IsSkuPuchased(string sku)
    {
        return PlayerPrefs.GetInt(iapKeyPrefix + sku, 0) == 1;
    }
    
    public delegate void PurchaseFinishDelegate(string sku, IapResult result);
}
