/*
 * Runs the game-over screen, where the player either waits out a replay countdown or watches an ad
 * to earn replay chances. The chance count and the remaining seconds are kept in PlayerPrefs so
 * that other scenes and later loads share them. Start restores both values and decides whether the
 * countdown runs. Update ticks the countdown down and applies a reward once the rewarded-ad
 * callback has raised a flag, and the button methods save state before changing scene. Banner,
 * interstitial and rewarded ads are requested in Start, and OnDestroy releases the first two and
 * detaches the rewarded-ad handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    //Rewardbased video ad

    RewardBasedVideoAd rewardBasedVideoAd;

    /// <summary>
    /// Set by the rewarded callback and consumed by Update, which grants the reward once and then
    /// clears it.
    /// </summary>
    public bool RewardAdShow=false;
    public bool RewardAdClosed;
    public GameObject pointerSeconds;
    public GameObject ReplayPanel;

    //Interstitialads

    InterstitialAd interstitial;
    public bool InterstitialAdShow;
    public bool gameExit;
    /// <summary>
    /// Replays left; ChancesSprite is indexed by Chances minus one, so 2 shows element 1 and 3
    /// shows element 2.
    /// </summary>
    private int Chances;
    public Sprite[] ChancesSprite;
    public Image ChancesImage;
    public Text TimerText;
    /// <summary>
    /// Seconds left before free chances are granted, kept as a float here but stored in PlayerPrefs
    /// as a whole number.
    /// </summary>
    public float ReplayTimer;
    public Button RPbutton;
    public Button IAbutton;
    public Button RAbutton;
    public AudioClip audio_GameOver;
    private BannerView bannerView;

    /// <summary>
    /// Looks the component up on every access, so it only works after Start has added the
    /// AudioSource.
    /// </summary>
    private AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

    private void Start()
    {
        // Must come before any use of source, since the property only finds the component and
        // never creates it.
        gameObject.AddComponent<AudioSource>();
        source.clip = audio_GameOver;
        source.playOnAwake = false;


        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        //RewardBasedVideoAd
        LoadRewardBasedAd();
        //InterstitialAd
        RequestInterstitial();
        //BannerVIew
        RequestBanner();

        Chances = PlayerPrefs.GetInt("Chances", 0);
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        RPbutton.interactable = false;
        IAbutton.interactable = true;
        RAbutton.interactable = true;
        ReplayPanel.SetActive(false);
        // A fresh loss restarts the full 60-second wait and clears the flag so reopening the scene
        // does not restart it again. Otherwise a positive chance count skips the wait, and with
        // none left the saved seconds resume.
        if (PlayerPrefs.GetInt("GameOver") == 1)
        {
            
            ReplayTimer = 60;
            PlayerPrefs.SetInt("GameOver", 0);

            source.PlayOneShot(audio_GameOver, 0.3f);


        }
        else if (Chances > 0)
        {
            RPbutton.interactable = true;
            ReplayTimer = 0;
        }
        else
        {
            
            ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        }

        PlayerPrefs.SetInt("Timerend", 0);


        rewardBasedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardBasedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdOpening += HandleOnAdOpening;
        rewardBasedVideoAd.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdStarted += HandleOnAdStarted;
    }

    //RELATED TO TIMER



    // Update is called once per frame
    void Update()
    {
        if (Chances <= 0 && ReplayTimer > 0)
        {
            ReplayTimer -= Time.deltaTime;
            // Six degrees per second turns the pointer one full circle over 60 seconds; with 15.5
            // seconds left it sits at -93 degrees.
            float degrees = 6 * ReplayTimer;
            pointerSeconds.transform.localEulerAngles = new
                Vector3(0, 0, -degrees);
            TimerText.text = string.Empty + (int)ReplayTimer + "s";
            // When the wait ends the player gets 2 chances, replay is enabled and both ad buttons
            // are disabled so no further reward can be taken.
            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                PlayerPrefs.SetInt("ReplayTimer", (int)ReplayTimer);
                Chances = 2;
                PlayerPrefs.SetInt("Chances", Chances);
                RPbutton.interactable = true;
                IAbutton.interactable = false;
                RAbutton.interactable = false;
                ChancesImage.sprite = ChancesSprite[1];
            }

        }
        // The reward arrives through an ad event, so the grant of 3 chances is applied here on the
        // next frame and the flag is cleared so it applies once.
        if(RewardAdShow == true)
        {
            ReplayTimer = 0;
            pointerSeconds.transform.localEulerAngles = new
                        Vector3(0, 0, 0);
            TimerText.text = "0";
            Chances = 3;
            PlayerPrefs.SetInt("Chances", Chances);
            ChancesImage.sprite = ChancesSprite[2];
            RPbutton.interactable = true;
            IAbutton.interactable = false;
            RAbutton.interactable = false;

            RewardAdShow = false;

        }

    }
    //Related To Button AFTERPlayerLOOSE

    public void Replay()
    {
        

        // Marks the wait as finished and clears the saved seconds before the replay panel opens.
        PlayerPrefs.SetInt("Timerend", 1);

        PlayerPrefs.SetInt("ReplayTimer", 0);

        PlayerPrefs.SetInt("Chances", Chances);
        ReplayPanel.SetActive(true);
    }
    public void ChangeLevels()
    {
        PlayerPrefs.SetInt("Chances", Chances); 
        SceneManager.LoadScene("Levels");
    }
    //Gets Same Scene
    public void ReplayCurrentLevel()
    {
        PlayerPrefs.SetInt("Chances", Chances);
        // Reloads the scene named under CurrentLvl, falling back to the Levels scene when none was
        // saved.
        SceneManager.LoadScene(PlayerPrefs.GetString("CurrentLvl", "Levels"));
    }
    public void LoadRewardBasedAd()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";


        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideoAd.LoadAd(request, adUnitId);
    }
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpening(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        RewardAdClosed = true;
    }

    public void HandleOnAdRewarded(object sender, System.EventArgs args)
    {
        RewardAdShow = true;
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
    }
    public void ShowRewardBasedAd()
    {

        // Rewarded ads are offered only when no chances remain, and the loaded check avoids
        // calling Show on an ad that is not ready.
        if (Chances == 0)
        {
            if (rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.Show();
            }
            else
            {
                Debug.Log("RewardAD NOT LOADED");
            }
        }


    }
 //Interstitial
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

    }
    public void ShowInterstitialAd()
    {
       
        // Unlike the rewarded path, 2 chances are granted as soon as the interstitial is shown,
        // without waiting for any ad event.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            InterstitialAdShow = true;
          
            ReplayTimer = 0;
            pointerSeconds.transform.localEulerAngles = new
                        Vector3(0, 0, 0);
            TimerText.text = "0";
            Chances = 2;
            PlayerPrefs.SetInt("Chances", Chances);
            ChancesImage.sprite = ChancesSprite[1];
            RPbutton.interactable = true;
            IAbutton.interactable = false;
            RAbutton.interactable = false;
        }
        else
        {
            Debug.Log("RewardAD NOT LOADED");
        }
        
    }
  //Banner ad
    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

    }
    /// <summary>
    /// Saves the remaining seconds, rounded up, so the countdown resumes where it stopped on the
    /// next load.
    /// </summary>
    void OnDestroy()
    {
        // Detaching the handlers stops the shared rewarded-ad object from calling into this
        // destroyed component; 12.3 seconds left is saved as 13.
        bannerView.Destroy();
        interstitial.Destroy();
        rewardBasedVideoAd.OnAdClosed -= HandleOnAdClosed;
        rewardBasedVideoAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        rewardBasedVideoAd.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
        rewardBasedVideoAd.OnAdLoaded -= HandleOnAdLoaded;
        rewardBasedVideoAd.OnAdOpening -= HandleOnAdOpening;
        rewardBasedVideoAd.OnAdRewarded -= HandleOnAdRewarded;
        rewardBasedVideoAd.OnAdStarted -= HandleOnAdStarted;
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
    public void Menu()
    {
        // Saves the wait rounded up and the chance count so the menu and later scenes see them.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        PlayerPrefs.SetInt("Chances", Chances);
        SceneManager.LoadScene("MenuScene");
    }
}
