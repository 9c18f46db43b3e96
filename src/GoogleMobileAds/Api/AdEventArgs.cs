/*
 * Event argument types for the ads API: a load failure message, a custom native ad, and a reward's
 * type and amount, which AdsManager logs when rewarding.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    #region Banner API Classes
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
    #endregion
    #region CustomNative API Classes
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
    #endregion
    #region RewardedVideoAd API Classes
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
    #endregion
}
