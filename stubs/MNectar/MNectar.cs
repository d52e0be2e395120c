// Stand-in for the mNectar ad SDK: an ad unit loads an ad when one is requested for the kind it
// was set up as, and shows it once when loaded.
using System;
using System.Collections.Generic;

public static class MNectar
{
    // Unit id to whether it was set up as rewarded.
    static readonly Dictionary<string, bool> units = new Dictionary<string, bool>();
    static readonly HashSet<string> loaded = new HashSet<string>();

    public static void initAdUnit(string unitId)
    {
        units[unitId] = true;
    }

    public static void initInterstitialAdUnit(string unitId)
    {
        units[unitId] = false;
    }

    public static void requestRewardable(string unitId)
    {
        Request(unitId, true, MNectarManager.onRewardableLoadedEvent, MNectarManager.onRewardableFailedEvent);
    }

    public static void requestInterstitial(string unitId)
    {
        Request(unitId, false, MNectarManager.onInterstitialLoadedEvent, MNectarManager.onInterstitialFailedEvent);
    }

    public static bool isRewardableReady(string unitId)
    {
        return IsReady(unitId, true);
    }

    public static bool isInterstitialReady(string unitId)
    {
        return IsReady(unitId, false);
    }

    public static void showRewardable(string unitId)
    {
        if (IsReady(unitId, true))
        {
            MNectarManager.onRewardableWillShowEvent?.Invoke(unitId);
            MNectarManager.onRewardableDidShowEvent?.Invoke(unitId);
            MNectarManager.onRewardableShouldRewardUserEvent?.Invoke(unitId, "reward", "1");
            MNectarManager.onRewardableWillDismissEvent?.Invoke(unitId);
            MNectarManager.onRewardableDidDismissEvent?.Invoke(unitId);
            loaded.Remove(unitId);
        }
    }

    public static void showInterstitial(string unitId)
    {
        if (IsReady(unitId, false))
        {
            MNectarManager.onInterstitialWillShowEvent?.Invoke(unitId);
            MNectarManager.onInterstitialDidShowEvent?.Invoke(unitId);
            MNectarManager.onInterstitialWillDismissEvent?.Invoke(unitId);
            MNectarManager.onInterstitialDidDismissEvent?.Invoke(unitId);
            loaded.Remove(unitId);
        }
    }

    static void Request(string unitId, bool rewarded, Action<string> loadedEvent, Action<string> failedEvent)
    {
        bool isRewarded;
        if (units.TryGetValue(unitId, out isRewarded) && isRewarded == rewarded)
        {
            loaded.Add(unitId);
            loadedEvent?.Invoke(unitId);
        }
        else
        {
            failedEvent?.Invoke(unitId);
        }
    }

    static bool IsReady(string unitId, bool rewarded)
    {
        return loaded.Contains(unitId) && units[unitId] == rewarded;
    }
}

/// <summary>
/// The SDK's callbacks; nothing clicks an ad here, so the Clicked ones are never raised.
/// </summary>
public static class MNectarManager
{
    public static Action<string> onRewardableLoadedEvent, onRewardableFailedEvent, onRewardableWillShowEvent,
        onRewardableWillDismissEvent, onRewardableDidShowEvent, onRewardableDidDismissEvent, onRewardableClickedEvent;
    public static Action<string, string, string> onRewardableShouldRewardUserEvent;
    public static Action<string> onInterstitialLoadedEvent, onInterstitialFailedEvent, onInterstitialWillShowEvent,
        onInterstitialWillDismissEvent, onInterstitialDidShowEvent, onInterstitialDidDismissEvent, onInterstitialClickedEvent;
}
