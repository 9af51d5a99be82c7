// Stand-in for the ad service's SDK: keeps the key, and once initialised "shows" a blank
// interstitial by printing a line and counting it. No network.
using System;

public static class AppLovin
{
    public static string sdkKey;
    public static bool initialized;
    public static int interstitialsShown;

    public static void SetSdkKey(string key) => sdkKey = key;

    public static void InitializeSdk() => initialized = true;

    public static void ShowInterstitial()
    {
        if (!initialized)
            return;
        interstitialsShown++;
        Console.WriteLine("[ad] blank interstitial shown");
    }
}
