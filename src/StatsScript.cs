/*
 * Shows the saved player totals on a stats screen and keeps the shared lives count and replay
 * countdown in step with the other scenes through PlayerPrefs. Start reads each counter once and
 * fills the text fields. Update counts the replay timer down and refills lives to two when it
 * ends. Back, OnDestroy and the reset and mute buttons write state back, so the menu scene reads
 * the same Chances and ReplayTimer values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatsScript : MonoBehaviour
{
    public Text HighCoinCounter;
    public Text TotalCoinsCounter;
    public Text shieldCounter;
    public Text DiamondCounter;
    public Text CrystalCounter;
    public Text TotalshieldCounter;

    /// <summary>
    /// Copies of PlayerPrefs values taken in Start. Of these, only Chances and ReplayTimer are
    /// written back from this scene; the rest are shown and never saved.
    /// </summary>
    private int HighCoins;
    private int TotalCoins;
    private int Chances;
    private int Score;
    private int Coins;
    private int Shield;
    private int Diamonds;
    private int Crystals;
    private int TotalShield;
    /// <summary>
    /// Seconds left before lives refill. It is a float so Update can subtract frame time, and it is
    /// rounded up to whole seconds whenever it is saved.
    /// </summary>
    private float ReplayTimer;


    public GameObject ResetPanel;

    public Image mutebt;
    public Sprite mute;
    public Sprite unmute;

    public Sprite[] ChancesSprite;
    public Image ChancesImage;


    // Use this for initialization
    void Start()
    {
       
        TotalCoins = PlayerPrefs.GetInt("TotalCoins",0);
        Score = PlayerPrefs.GetInt("Score", 0);
        Coins = PlayerPrefs.GetInt("Coins", 0);
        HighCoins = PlayerPrefs.GetInt("HighCoins", 0);
        Shield = PlayerPrefs.GetInt("Shield",0);
        Diamonds = PlayerPrefs.GetInt("Diamonds",0);
        Crystals = PlayerPrefs.GetInt("Crystals", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);
        // ReplayTimer is saved as whole seconds, rounded up each time it is
        // stored.
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        TotalShield = PlayerPrefs.GetInt("TotalShield",0);
        
        // ChancesSprite is indexed by lives minus one, so 1 life shows element 0 and 3 lives shows
        // element 2. With zero lives, the image keeps the sprite it had in the scene.
        if (Chances > 0)
        {
            ChancesImage.sprite = ChancesSprite[Chances - 1];
        }

        // Only the muted state changes the sprite here; when unmuted, the button keeps its
        // starting sprite.
        if (PlayerPrefs.GetInt("MUTE", 0) == 1)
        {
            mutebt.sprite = mute;   
        }

        // Concatenating with an empty string turns the int into its text form.
        HighCoinCounter.text = string.Empty + HighCoins;
        TotalCoinsCounter.text = string.Empty + TotalCoins;
        shieldCounter.text = string.Empty + Shield;
        TotalshieldCounter.text = string.Empty + TotalShield;
        DiamondCounter.text = string.Empty + Diamonds;
        CrystalCounter.text = string.Empty + Crystals;
    }

    void Update()
    {
        // Example: a stored 30 reaches zero after about 30 seconds of frames. Lives then become 2
        // and the image moves to element 1. Both keys are saved at once, so leaving right after
        // keeps the refill.
        if (ReplayTimer > 0)
        {
            ReplayTimer -= Time.deltaTime;
            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                PlayerPrefs.SetInt("ReplayTimer", (int)ReplayTimer);
                Chances = 2;
                PlayerPrefs.SetInt("Chances", 2);
                ChancesImage.sprite = ChancesSprite[1];
            }
        }
    }

    private void OnDestroy()
    {
        // Rounding up saves a leftover 0.2 seconds as 1, so closing the scene never cuts the
        // countdown short.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
    public void Back()
    {
        // Lives are refilled on the way out only when no countdown remains, no lives are left and
        // HasPlayed is 1. Both keys are saved before the menu loads, so its Start reads them.
        if (ReplayTimer <= 0f && Chances <= 0 && PlayerPrefs.GetInt("HasPlayed",0)==1)
        {
            Chances = 2;

        }
        PlayerPrefs.SetInt("Chances", Chances);
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        SceneManager.LoadScene("MenuScene");
    }
    public void ResetAll()
    {
        // Clears every saved key, including the mute flag, level flags and item counts, then
        // stores 3 lives. On screen, only the high and total coin labels are reset. Zeroing
        // ReplayTimer stops the countdown, and OnDestroy later saves it as 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Chances", 3);
        Chances = 3;
        HighCoins = 0;
        TotalCoins = 0;
        ReplayTimer = 0;
        HighCoinCounter.text = string.Empty + 0;
        TotalCoinsCounter.text = string.Empty + 0;
        ResetPanel.SetActive(false);
    }
    public void CancelReset()
    {
        ResetPanel.SetActive(false);
    }
    public void ResetOpen()
    {
        ResetPanel.SetActive(true);
    }
    public void Mute()
    {
        // Flips the stored flag between 0 and 1, and the sprite follows the new state. The sky
        // audio script reads the flag only in Start, so its change takes effect when that scene
        // next loads.
        if (PlayerPrefs.GetInt("MUTE", 0) == 0)
        {
            PlayerPrefs.SetInt("MUTE", 1);
            mutebt.sprite = mute;
        }
        else
        {
            PlayerPrefs.SetInt("MUTE", 0);
            mutebt.sprite = unmute;
        }
    }
}
