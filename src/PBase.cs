/*
 * Base component for screens. It routes Unity's Awake, Start and OnDestroy to overridable Super
 * methods. It checks every two seconds and shows the banner when no ad is visible. It forwards the
 * Escape key to the native side as a back press.
 */
using DG.Tweening;
using UnityEngine;

public class PBase : MonoBehaviour
{
    /// <summary>
    /// The banner position that ShowBanner uses. Subclasses can change it before the first check
    /// runs.
    /// </summary>
    protected Common.AdsPosition mAdPos = Common.AdsPosition.Bottom;
    private void Awake()
    {
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    private void OnDestroy()
    {
        SuperDestroy();
    }

    protected virtual void SuperAwake()
    {
        
    }

    protected virtual void SuperStart()
    {
        // The first check runs at once and then repeats every 2 seconds. The string must match the
        // method name exactly.
        InvokeRepeating("OnBannerShow",0,2);
    }

    /// <summary>
    /// DOTween.KillAll stops every tween in the scene, not just this object's. Overrides that
    /// replace this method lose that cleanup unless they call the base.
    /// </summary>
    protected virtual void SuperDestroy()
    {
        DOTween.KillAll();
        WJSound2D.StopAllEffect();
    }

    /// <summary>
    /// Lates the update.
    /// </summary>
    private void LateUpdate()
    {
        // On Android, Unity reports the system back button as Escape.
        if (Input.GetKeyUp (KeyCode.Escape))
        {
            WJUtils.CallAction_Void (Common.AndroidActionID.BackPress, "");
        }
    }

    protected void OnBannerShow()
    {
        if (WJUtils.IsAdsVisible() == false)
        {
            ShowBanner();
        } 
    }

    protected void ShowBanner()
    {
        Common.ShowBanner(mAdPos);
    }

    protected void HideAds()
    {
        WJUtils.HideAds();
    }
    protected void RemoveBanner()
    {
        WJUtils.RemoveAds();
    }
}
