// Stand-in for the NativeX SDK: the SDK reports it could not start and ads never load; every fetch or show fires e_actionFailed on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum NativeXAdPlacement { MAINMENU, LEVELCOMPLETE, STOREOPEN }

public class NativeXiOS
{
    public int actionId;
    public NativeXiOS(int appId, string appName, string publisherUserId) { }
}

public class NativeXAndroid
{
    public int actionId;
    public NativeXAndroid(int appId, string publisherUserId) { }
}

public class NativeXReward
{
    public double Amount { get; set; }
}

public class NativeXRewardData : List<NativeXReward> { }

public static class NativeXCore
{
    public static void initialization(NativeXAndroid android, NativeXiOS iOS) => SdkCallbacks.Later(() => NativeXHandler.Initialized(false));
    public static void fetchAd(NativeXAdPlacement placement) => Fail(placement);
    public static void showAd(NativeXAdPlacement placement) => Fail(placement);
    static void Fail(NativeXAdPlacement placement) => SdkCallbacks.Later(() => NativeXHandler.ActionFailed(placement + ": no ad available"));
}

public class NativeXHandler : MonoBehaviour
{
    public static event Action<bool> e_didSDKinitialize, e_userLeavingApplication, e_didPerformAction;
    public static event Action<string> e_didAdLoad, e_actionCompleted, e_actionFailed;
    public static event Action<NativeXRewardData> e_rewardTransferred;

    /// <summary>
    /// Only these two events are raised here; e_didAdLoad, e_rewardTransferred and the rest never
    /// fire, unlike the real SDK, where they follow loaded ads and rewards.
    /// </summary>
    internal static void Initialized(bool success) => e_didSDKinitialize?.Invoke(success);
    internal static void ActionFailed(string message) => e_actionFailed?.Invoke(message);
}
