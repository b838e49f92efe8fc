/*
 * Serves two Google Mobile Ads interstitial slots, a plain one and a video one, and also adds up
 * play time. Closing the video ad rewards the player through the linked MainMenus. Both ads are
 * requested in OnEnable, which runs before Start, so the plain interstitial already exists when
 * Start's six-second timer shows it. Each ad object is used once: every show is followed by a
 * fresh request that replaces it. Play time is stored in PlayerPrefs under totalTimePlayed in
 * 10-second steps.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    [HideInInspector]
    public bool videoAdLoaded = false;
    public string InterstitialAdID;
    public string VideoInterstitialAdID;
    public string NativeAdUnitID;
    private InterstitialAd interstitial;
    private InterstitialAd VideoInterstitial;
    [HideInInspector]
    public bool openedVideoAd;   
    [HideInInspector]
    public bool doReward;
    public MainMenus _mainMenu;

    private bool adLoaded;
    private Texture2D mainImageTexture;
    private string headline;

    private bool isFirstRun = true;


    float timeTrack;
    // Use this for initialization
    void Start()
    {
        timeTrack = Time.time + 10f;
        Screen.sleepTimeout = 20;
        Invoke("forceShowInterstitial", 6);
    }

    void OnEnable()
    {
        RequestInterstitialAd();
        Invoke("RequestVideoAd", 1f);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // timeTrack moves forward by exactly 10 instead of resetting to the current time, so after
        // a stall each frame adds one step until it catches up; a jump from 10 to 35 seconds
        // credits 30 seconds over three frames.
        if (timeTrack < Time.time)
        {
            float t = PlayerPrefs.GetFloat("totalTimePlayed", 0f);
            PlayerPrefs.SetFloat("totalTimePlayed", t + 10f);
            timeTrack = timeTrack + 10f;
            if (_mainMenu)
            {
                _mainMenu.updateGameTime();
            }
        }
    }

    public void RequestNativeAd()
    {
    }



    // INTERSTITIAL ...
    public void RequestVideoAd()
    {
        videoAdLoaded = false;
        openedVideoAd = false;
        doReward = false;
        VideoInterstitial = new InterstitialAd(VideoInterstitialAdID);
        AdRequest request = new AdRequest.Builder().Build();
        VideoInterstitial.LoadAd(request);
        VideoInterstitial.OnAdLoaded += HandleOnAdLoaded;
        VideoInterstitial.OnAdOpening += HandleOnAdOpening;
        VideoInterstitial.OnAdClosed += HandleOnAdClose;
      
    }
    public void HandleOnAdLoaded(object sender,EventArgs args)
    {
        videoAdLoaded = true;
    }
    public void HandleOnAdOpening(object sender, EventArgs args)
    {
        openedVideoAd = true;
    }
    public void HandleOnAdClose(object sender, EventArgs args)
    {
        // Any close of the video ad rewards the player; openedVideoAd and doReward are not checked
        // here.
        _mainMenu.RewardPlayer();
    }

    public void RequestInterstitialAd()
    {
        interstitial = new InterstitialAd(InterstitialAdID);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }

    public void showInterstitial()
    {

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitialAd();
        }
    }

    void forceShowInterstitial()
    {
        // Unlike showInterstitial, this shows the ad without checking IsLoaded.
        interstitial.Show();
        RequestInterstitialAd();
    }
    public void showVideoAd()
    {
        
        // In the editor nothing happens: neither the ad nor the popup is shown.
        if (Application.isEditor == false)
        {
            if (VideoInterstitial.IsLoaded())
            {
                VideoInterstitial.Show();
                RequestVideoAd();
            }
            else
            {
                _mainMenu.showPopup("Video Ad not available, try again later.");
            }
        }
    }
    public void destroyNativeAd()
    {
    }

    public void showNativeAd()
    {
    }
}
