/*
 * Connects the game to the mNectar ad SDK. A load-time hook reads the configured units from
 * mNectarSettings, initialises each one as either rewarded or interstitial, starts a first request
 * for it, and subscribes static handlers that only write log messages. PlayAd turns a placement
 * name into a unit through AdCentral and shows that unit if it is ready. Each successful show
 * requests the next ad at once. The static settings field is set only by Initialize, so PlayAd
 * depends on the hook having run.
 */
using UnityEngine;

public class mNectarAdNetwork : MonoBehaviour
{
    private static mNectarSettings settings;

    /// <summary>
    /// Unity calls this once automatically at startup, without any scene object; with no argument
    /// it runs after the first scene loads.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void Initialize()
    {
        settings = mNectarSettings.Instance;

        // Each unit's isRewarded flag decides which SDK init and request calls it gets; a unit is
        // never set up both ways.
        for (int i = 0; i < settings.unit.Length; i++)
        {
            if (settings.unit[i].isRewarded)
            {
                MNectar.initAdUnit(settings.unit[i].id);
                MNectar.requestRewardable(settings.unit[i].id);
            }
            else
            {
                MNectar.initInterstitialAdUnit(settings.unit[i].id);
                MNectar.requestInterstitial(settings.unit[i].id);
            }
        }

        MNectarManager.onRewardableLoadedEvent += onRewardableLoadedEvent;
        MNectarManager.onRewardableFailedEvent += onRewardableFailedEvent;
        MNectarManager.onRewardableWillShowEvent += onRewardableWillShowEvent;
        MNectarManager.onRewardableWillDismissEvent += onRewardableWillDismissEvent;
        MNectarManager.onRewardableDidShowEvent += onRewardableShownEvent;
        MNectarManager.onRewardableDidDismissEvent += onRewardableDismissedEvent;
        MNectarManager.onRewardableClickedEvent += onRewardableClickedEvent;
        MNectarManager.onRewardableShouldRewardUserEvent += onRewardableShouldRewardUserEvent;

        MNectarManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MNectarManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MNectarManager.onInterstitialWillShowEvent += onInterstitialWillShowEvent;
        MNectarManager.onInterstitialWillDismissEvent += onInterstitialWillDismissEvent;
        MNectarManager.onInterstitialDidShowEvent += onInterstitialShownEvent;
        MNectarManager.onInterstitialDidDismissEvent += onInterstitialDismissedEvent;
        MNectarManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
    }

    public static bool PlayAd(string placementName, bool isIncentivized)
    {
        // The placement index is used directly as a position in settings.unit, so AdCentral's
        // placement order must match the order of the configured units.
        int index = AdCentral.IndexOfAdPlacement(placementName);
        string unitId = settings.unit[index].id;
        // A unit without an id reports failure without calling the SDK.
        if (unitId == null)
        {
            return false;
        }

        if (isIncentivized)
        {
            return PlayRewardedAd(unitId);
        }
        else
        {
            return PlayNormalAd(unitId);
        }
    }

    public static bool PlayNormalAd(string UnitID)
    {
        Debug.LogFormat("AdNetwork called: <color=blue>interstitial</color>,<color=red>mNectar</color>");
        // Returns false without queuing a request when the interstitial is not ready.
        if (MNectar.isInterstitialReady(UnitID))
        {
            MNectar.showInterstitial(UnitID);
            // Requesting again right after showing starts loading the next interstitial for a
            // later call.
            MNectar.requestInterstitial(UnitID);
            Debug.LogFormat("<color=green>mNectar Ad played</color>");
            return true;
        }
        else
        {
            Debug.LogFormat("<color=red>mNectar Ad Fail</color>");
            return false;
        }
    }

    public static bool PlayRewardedAd(string UnitID)
    {
        Debug.LogFormat("AdNetwork called: rewarded, mNectar");
        if (MNectar.isRewardableReady(UnitID))
        {
            MNectar.showRewardable(UnitID);
            // As with interstitials, a new rewarded ad is requested immediately after one is
            // shown.
            MNectar.requestRewardable(UnitID);
            Debug.LogFormat("<color=green>mNectar Ad played</color>");
            return true;
        }
        else
        {
            Debug.LogFormat("<color=red>mNectar Ad Fail</color>");
            return false;
        }
    }



    /// <summary>
    /// This and the handlers below are subscribed in Initialize and only write to the log.
    /// </summary>
    private static void onRewardableLoadedEvent(string adunit)
    {
        Debug.Log("mNectar Ad ready");
        Debug.Log("mNectar onRewardableLoadedEvent " + adunit);
        if (MNectar.isRewardableReady(adunit))
        {
            Debug.Log("mNectar rewardable is ready");
        }
    }

    private static void onRewardableFailedEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableFailedEvent");
    }

    private static void onRewardableWillShowEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableWillShowEvent " + adunit);
    }

    private static void onRewardableWillDismissEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableWillDismissEvent");
    }

    private static void onRewardableShownEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableShownEvent " + adunit);
    }

    private static void onRewardableDismissedEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableDismissedEvent");
    }

    private static void onRewardableClickedEvent(string adunit)
    {
        Debug.Log("mNectar onRewardableClickedEvent");
    }

    private static void onRewardableShouldRewardUserEvent(string adunit, string rewardType, string rewardAmount)
    {
        // Only logs the reward type, amount and unit; no reward is applied in this handler.
        Debug.Log("mNectar onRewardableShouldRewardUser " + rewardAmount +
            " " + rewardType + " for ad unit: " + adunit);
    }

    private static void onInterstitialLoadedEvent(string adunit)
    {
        Debug.Log("mNectar Ad ready");
        Debug.Log("mNectar onInterstitialLoadedEvent " + adunit);
        if (MNectar.isInterstitialReady(adunit))
        {
            Debug.Log("mNectar rewardable is ready");
        }
    }

    private static void onInterstitialFailedEvent(string adunit)
    {
        Debug.Log("mNectar onInterstitialFailedEvent");
    }

    private static void onInterstitialWillShowEvent(string adunit)
    {
        Debug.Log("onInterstitialWillShowEvent " + adunit);
    }

    private static void onInterstitialWillDismissEvent(string adunit)
    {
        Debug.Log("mNectar onInterstitialWillDismissEvent");
    }

    private static void onInterstitialShownEvent(string adunit)
    {
        Debug.Log("mNectar onInterstitialShownEvent " + adunit);
    }

    private static void onInterstitialDismissedEvent(string adunit)
    {
        Debug.Log("mNectar onInterstitialDismissedEvent");
    }

    private static void onInterstitialClickedEvent(string adunit)
    {
        Debug.Log("mNectar onInterstitialClickedEvent");
    }
}
