// Stand-in for the Google Mobile Ads SDK, an ad service that can't be had here and is not rebuilt.
// A load with an ad unit id loads at once; one with an empty id fails. Each step prints a line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), MediumRectangle = new AdSize();
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

    public class CustomNativeTemplateAd { }

    static class AdUnit
    {
        public static bool Load(string ad, string adUnitId)
        {
            // Loads at once and fails only on a null or empty id, while the real SDK loads over
            // the network and reports the result later.
            bool loaded = !string.IsNullOrEmpty(adUnitId);
            Engine.Print(loaded ? $"{ad} loaded" : $"{ad} failed to load");
            return loaded;
        }
    }

    public class BannerView
    {
        readonly string adUnitId, ad;
        bool loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            ad = $"banner {position}";
        }

        public void LoadAd(AdRequest request) => loaded = AdUnit.Load(ad, adUnitId);
        public void Show() { if (loaded) Engine.Print($"{ad} shown"); }
        public void Hide() => Engine.Print($"{ad} hidden");
        public void Destroy() => Engine.Print($"{ad} destroyed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = AdUnit.Load("interstitial", adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public bool IsLoaded() => loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = AdUnit.Load("rewarded video", adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("rewarded video shown");
            var reward = new Reward { Type = "reward", Amount = 1 };
            Engine.Print($"rewarded {reward.Amount} {reward.Type}");
            // Reward and close fire inside Show itself, with a fixed reward of 1, unlike the real
            // SDK, where they follow the user watching and closing the ad.
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
