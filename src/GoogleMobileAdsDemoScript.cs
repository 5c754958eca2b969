/*
 * Drives Google Mobile Ads interstitial and rewarded video ads. Start hooks handlers onto the
 * shared rewarded video object and requests one ad of each kind, and each Show method displays its
 * ad only if it has loaded. When a rewarded video closes another one is requested. The reward
 * handler adds stars and sauces to the saved player stats: the run's totals when the game manager
 * marks an after-death reward, otherwise a fixed 5 stars and 2 sauces. Most other handlers only
 * print the event.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime;

    private static string outputMessage = string.Empty;

    /// <summary>
    /// Becomes true when an interstitial finishes loading and is not reset when that interstitial
    /// is shown.
    /// </summary>
    public bool loaded = false;
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    void Awake()
    {
 
    }

    // Use this for initialization
    void Start()
    {
        // The same instance is returned on every call, so handlers added here stay on it until
        // OnDestroy removes them.
        rewardBasedVideo = RewardBasedVideoAd.Instance; // инициализация события в переменную 

        // навешиваем на события обработчики
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // создание межстраничного видео
        RequestInterstitial();
        // создания видео
        RequestRewardBasedVideo();
    }

    // RewardBasedVideoAd.Instance outlives the scene: a reloaded scene's handlers replace these
    void OnDestroy()
    {
        // Removing the same method groups detaches exactly the handlers that Start added to this
        // component.
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //создание межстраничного видео
    public void RequestInterstitial()
    {
        // Each call builds a new InterstitialAd object, and the handlers below are attached to
        // that object only.
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        
        // создание межстраничного видео
        interstitial = new InterstitialAd(adUnitId);

        // навешивание события на обработчики событий
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // закрузка видлео в ad
        interstitial.LoadAd(createAdRequest());
    }

    // создание видео
    private void RequestRewardBasedVideo()
    {
        // Unlike the interstitial, the rewarded request is a plain AdRequest without the test
        // devices, keyword and extra that createAdRequest adds.
        string adUnitId = "ca-app-pub-0000000000000000/0000000001";

        // объект реквест для видео
        AdRequest request = new AdRequest.Builder().Build();
        // загрузка видео в request
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
    
    //объект request
    private AdRequest createAdRequest()
    {
        // Marks the simulator and one device ID as test devices, adds a keyword, states that the
        // content is not child-directed and passes a background-colour extra.
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)       // Simulator
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")  // My test device
                .AddKeyword("game")                                 // Keyword
                .TagForChildDirectedTreatment(false)                // tag
                .AddExtra("color_bg", "9B30FF")                     // purpleish background to identify this BannerView
                .Build();
    }

    // метод показа межстраничного видео
    public void ShowInterstitial()
    {
        // If no interstitial has loaded yet, this only logs; it does not start a new load.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }


    // метод показа видео
    public void ShowRewardedVideo()
    {
        // If the rewarded video is not loaded, this only logs; the next load is requested when a
        // shown video closes and on Start.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print("Rewarded Video is not ready yet.");
        }
    }
  // обработчик событий видео и методы обработчики
  #region Handling events for banner ads

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Handling events for interstitial file.

    /// <summary>
    /// This is the only loaded handler with a side effect: it sets the public loaded flag.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        loaded = true;
        
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender,AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }



    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers
    
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender,AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    // после закрытия видео
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        // Requests the next rewarded video right after one closes, so ShowRewardedVideo has
        // another one to show later.
        RequestRewardBasedVideo();
    }

    // мы можем узнать сколько монет было выдано во всплывающее окно
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        // The SDK's reward amount and type are only logged; the stats change is decided here.
        // Stats are read fresh from file so the addition builds on the latest saved totals, and
        // are then written back.
        PlayerStats stats = FileManager.GetPlayerStatsFromFile();
        if (FindObjectOfType<GameManager>().afterDeathReward) // если смерть то получаем за то что кол-во очков
        {

            // With afterDeathReward set, the run's collected totals are added again to the saved
            // ones; for example, 12 stars in the run add 12 to the saved star count. The
            // GameManager is looked up again for each field.
            stats.stars += FindObjectOfType<GameManager>().currentStars;
            stats.sauces += FindObjectOfType<GameManager>().currentSauces;
        }
        else // если из меню то ...
        {
            // The reward outside the after-death case is fixed at 5 stars and 2 sauces, whatever
            // amount the SDK reports.
            stats.stars += 5;
            stats.sauces += 2;
        }

        FileManager.SavePlayerStats(stats);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
}
