/*
 * Keeps one ad controller alive across scene loads, wrapping Google Mobile Ads interstitials,
 * rewarded videos and six banner positions. Start builds the interstitial from the InterstitialAds
 * unit id, takes the shared rewarded video object, requests a video and attaches its event
 * handlers. The rewarded handler opens the reward panel held by GameManagerScript.instance, and
 * the closed handler requests the next video. The interstitial and video Show methods display an
 * ad only if one is loaded and otherwise just request one, so such a call may show nothing. Each
 * banner Show builds, loads and shows a fresh view at its position.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{
    public string BannerAds;
    public string InterstitialAds;
    public string RewardedVedios;
    private string ButtomBannerAds;
    private string TopLeftBannerAds;
    private string TopRightBannerAds;
    private string BottomRightBannerAds;
    private string BottomLeftBannerAds;
    private bool rewardFlag;
    public static AdsManager instance;
    InterstitialAd MyinterstitialAd;
    RewardBasedVideoAd MyRewardedVedio;

    BannerView MyBannerAdsTop, MyBannerAdsButtom;
    BannerView MyBannerAdsTopRight, MyBannerAdsTopLeft;
    BannerView MyBannerAdsButtomRight, MyBannerAdsButtomLeft;

    public void Awake()
    {
        // The first AdsManager to wake becomes the shared instance and survives scene changes; any
        // later copy destroys its own GameObject, so reloading a scene never leaves two managers.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else
            Destroy(gameObject);
    }
    private void Start()
    {
        MyinterstitialAd = new InterstitialAd(InterstitialAds);
        MyRewardedVedio = RewardBasedVideoAd.Instance;
        LoadRewardedVedio();
      
        MyRewardedVedio.OnAdLoaded += HandleRewardBaseVideoLoaded;
        MyRewardedVedio.OnAdFailedToLoad += HandleRewardBaseVideoFailToLoaded;
        MyRewardedVedio.OnAdRewarded += HandleRewardBaseVideoRewarded;
        MyRewardedVedio.OnAdClosed += HandleRewardBaseVideoClosed;
    }
    public void RewardedVedioBecomeLoaded()
    {
        // If no video is loaded and rewardFlag is still false, LoadRewardedVedio is invoked after
        // 1 second and then every 0.2 seconds. Once a call finds a video loaded, rewardFlag is set
        // and later calls start no further polling.
        if (!rewardFlag && MyRewardedVedio.IsLoaded() == false)
        {
            InvokeRepeating("LoadRewardedVedio", 1.0f, 0.2f);
        }
        else if (MyRewardedVedio.IsLoaded() == true)
            rewardFlag = true;
    }
    public void LoadInterstitialAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        MyinterstitialAd.LoadAd(request);
    }
    public void ShowInterstitialAds()
    {
        // Start never requests an interstitial, so the first call here only starts a load and a
        // later call shows it.
        if (MyinterstitialAd.IsLoaded())
        {
            MyinterstitialAd.Show();
        }
        else
        {
            LoadInterstitialAd();
        }
    }

    public void LoadRewardedVedio()
    {
        // A request is sent only when no video is ready, so the repeated polling calls do not
        // re-request one that is already loaded.
        if (MyRewardedVedio.IsLoaded()==false)
        {
            AdRequest request = new AdRequest.Builder().Build();
            MyRewardedVedio.LoadAd(request, RewardedVedios);
        }
    }
    public void ShowRewardedVedio()
    {
        if (MyRewardedVedio.IsLoaded())
        {
            MyRewardedVedio.Show();
        }
        else
            LoadRewardedVedio();
    }
    public void HandleRewardBaseVideoLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("rewarded vedio ads loaded secessfull ");
    }
    public void HandleRewardBaseVideoFailToLoaded(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("fail to load rewarded vedio ");
    }
    public void HandleRewardBaseVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("you have been rewared with   :" + amount.ToString() + "   " + type);
        // This needs a GameManagerScript to have woken already; otherwise instance is null here.
        GameManagerScript.instance.RewardedPanel.SetActive(true);
    }
    public void HandleRewardBaseVideoClosed(object sender, System.EventArgs args)
    {
        Debug.Log("rewarded vedio has closed");
        // A new request is sent right after closing so that the next ShowRewardedVedio can find a
        // video ready.
        LoadRewardedVedio();

    }
    #region Banner Logic
    //Top Banner
    public void LoadTopBannerAds()
    {
        // Any earlier view for this slot is destroyed before being replaced, so the field holds at
        // most one live banner.
        if (MyBannerAdsTop != null)
            MyBannerAdsTop.Destroy();
        MyBannerAdsTop = new BannerView(BannerAds, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsTop.LoadAd(request);
    }
    public void ShowTopBannerAds()
    {
        // Every Show rebuilds and reloads the banner, so each call sends a new ad request.
        LoadTopBannerAds();
        MyBannerAdsTop.Show();
    }
    public void HideTopBannerAds()
    {
        // This needs a prior Show or Load call; until then the field is null.
        MyBannerAdsTop.Hide();
    }

    //Buttom Banner
    public void LoadBottomBannerAds()
    {
        if (MyBannerAdsButtom != null)
            MyBannerAdsButtom.Destroy();
        MyBannerAdsButtom = new BannerView(BannerAds, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsButtom.LoadAd(request);
    }
    public void ShowButtomBannerAds()
    {
        LoadBottomBannerAds();
        MyBannerAdsButtom.Show();
    }
    public void HideButtomBannerAds()
    {
        MyBannerAdsButtom.Hide();
    }

    //TopRight Banner
    public void LoadTopRightBannerAds()
    {
        if (MyBannerAdsTopRight != null)
            MyBannerAdsTopRight.Destroy();
        MyBannerAdsTopRight = new BannerView(BannerAds, AdSize.Banner, AdPosition.TopRight);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsTopRight.LoadAd(request);
    }
    public void ShowTopRightBannerAds()
    {
        LoadTopRightBannerAds();
        MyBannerAdsTopRight.Show();
    }
    public void HideTopRightBannerAds()
    {
        MyBannerAdsTopRight.Hide();
    }

    //TopLeft Banner
    public void LoadTopLeftBannerAds()
    {
        if (MyBannerAdsTopLeft != null)
            MyBannerAdsTopLeft.Destroy();
        MyBannerAdsTopLeft = new BannerView(BannerAds, AdSize.Banner, AdPosition.TopLeft);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsTopLeft.LoadAd(request);
    }
    public void ShowTopLeftBannerAds()
    {
        LoadTopLeftBannerAds();
        MyBannerAdsTopLeft.Show();
    }
    public void HideTopLeftBannerAds()
    {
        MyBannerAdsTopLeft.Hide();
    }

    //ButtomRight Banner
    public void LoadBottomRightBannerAds()
    {
        if (MyBannerAdsButtomRight != null)
            MyBannerAdsButtomRight.Destroy();
        // The two bottom corner slots use the MediumRectangle size, while the other four use the
        // standard Banner size.
        MyBannerAdsButtomRight = new BannerView(BannerAds, AdSize.MediumRectangle, AdPosition.BottomRight);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsButtomRight.LoadAd(request);
    }
    public void ShowButtomRightBannerAds()
    {
        LoadBottomRightBannerAds();
        MyBannerAdsButtomRight.Show();
    }
    public void HideButtomRightBannerAds()
    {
        MyBannerAdsButtomRight.Hide();
    }

    //ButtomLeft Banner
    public void LoadBottomLeftBannerAds()
    {
        if (MyBannerAdsButtomLeft != null)
            MyBannerAdsButtomLeft.Destroy();
        MyBannerAdsButtomLeft = new BannerView(BannerAds, AdSize.MediumRectangle, AdPosition.BottomLeft);
        AdRequest request = new AdRequest.Builder().Build();
        MyBannerAdsButtomLeft.LoadAd(request);
    }
    public void ShowBottomLeftBannerAds()
    {
        LoadBottomLeftBannerAds();
        MyBannerAdsButtomLeft.Show();
    }
    public void HideBottomLeftBannerAds()
    {
        MyBannerAdsButtomLeft.Hide();
    }

    #endregion
}
