/*
 * At start, sets the AppLovin SDK key, initializes the SDK and shows an interstitial ad right
 * away.
 */
using System;
using UnityEngine;

[Serializable]
public class AdsManager : MonoBehaviour
{
    public void Start()
    {
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.ShowInterstitial();
    }

    public void Update()
    {
    }
}
