// Stand-in for the AppLovin SDK: its handler component and the interstitial calls; an interstitial is never preloaded, so a show displays nothing.
using UnityEngine;

public class AppLovinHandler : MonoBehaviour { }

public static class AppLovin
{
    public static void PreloadInterstitial() { }
    public static bool HasPreloadedInterstitial() => false;
    public static void ShowInterstitial() { }
}
