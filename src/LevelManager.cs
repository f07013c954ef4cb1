/*
 * Builds the level-select screen. Start first keeps the latest Score as a per-level best, then
 * FillList spawns one button per LevelList entry. Saved unlock, finish and coin values from
 * PlayerPrefs decide whether each button is locked and how many stars it shows, and each button is
 * wired to load its level scene. Level1 is marked unlocked before the list is read. A bottom
 * banner ad is requested at start and destroyed with the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class LevelManager : MonoBehaviour {

    /// <summary>
    /// Inspector-editable entry: LevelText is appended to "Level" to form the scene name, and
    /// FillList overwrites UnLocked and IsInteractable for unlocked levels.
    /// </summary>
    [System.Serializable]
    public class Level
    {
        public string LevelText;
        public int UnLocked;
        public bool IsInteractable;
    }
    public GameObject levelButton;
    public Transform Spacer;
    public List<Level> LevelList;
    private int DifficultyLevel;

    private int L1Finish;
    private int L2Finish;
    private int L3Finish;
    private int L4Finish;
    private int L5Finish;
    private int Chances;
    private int Score;

    public Sprite[] ChancesSprite;
    /// <summary>
    /// Sized for five levels and indexed by button position in FillList, as is BackGrounds, so
    /// LevelList must hold at most five entries.
    /// </summary>
    private int[] HighCoins = new int[5];
    private int[] LvlFinish = new int[5];

    public Sprite[] BackGrounds;
    public Image ChancesImage;

    private BannerView bannerView;

    void Start()
    {
        // Written before FillList reads the Level keys, so the first level's button always comes
        // out unlocked.
        PlayerPrefs.SetInt("Level1",1);

        Score = PlayerPrefs.GetInt("Score", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);

        if (Chances > 0)
        {
            // The sprite index is Chances - 1, so Chances 2 shows the second sprite; with zero
            // chances the image is left as it is.
            ChancesImage.sprite = ChancesSprite[Chances - 1];
        }

        string currentLevel = PlayerPrefs.GetString("CurrentLvl", "Levels");
        string LevelScore = currentLevel + "_star";

        // Keeps the higher of the stored best and the latest Score under "<CurrentLvl>_star"; for
        // example, a stored 40 and a Score of 55 writes 55.
        if (PlayerPrefs.GetInt(LevelScore, 0) < Score)
        {
            PlayerPrefs.SetInt(LevelScore, Score);
        }

        FillList();
        RequestBanner();
    }

    private void FillList()
    {
        {
           LvlFinish[0] = PlayerPrefs.GetInt("L1Finish", 0);
           LvlFinish[1] = PlayerPrefs.GetInt("L2Finish", 0);
           LvlFinish[2] = PlayerPrefs.GetInt("L3Finish", 0);
           LvlFinish[3] = PlayerPrefs.GetInt("L4Finish", 0);
           LvlFinish[4] = PlayerPrefs.GetInt("L5Finish", 0);
        }

            int x = 0;
            // Star thresholds grow after each unlocked level: the first needs 100 coins for two
            // stars and 200 for three, the next 200 and 400, and so on.
            int twoStarCoins = 100;
            int threeStarCoins = 200;

        foreach (Level level in LevelList)
        {
            GameObject go = Instantiate(levelButton);
            LevelButton button = go.GetComponent<LevelButton>();

            HighCoins[x] = PlayerPrefs.GetInt("HighCoinsLevel" + (x + 1), 0);

            go.GetComponent<Image>().sprite = BackGrounds[x];

            if (PlayerPrefs.GetInt("Level" + (x + 1)) == 1)
            {
                level.UnLocked = 1;
                level.IsInteractable = true;
                button.Locked.enabled = false;
                if(LvlFinish[x] == 1)
                {
                    // Only finished levels show stars, and only one star object is activated:
                    // under twoStarCoins shows Star1, under threeStarCoins Star2, otherwise Star3;
                    // zero coins shows none.
                    if(HighCoins[x] > 0 && HighCoins[x] < twoStarCoins)
                    {
                        button.Star1.SetActive(true);
                    }
                    else if (HighCoins[x] >= twoStarCoins && HighCoins[x] < threeStarCoins)
                    {
                        button.Star2.SetActive(true);
                    }
                    else if (HighCoins[x] >= threeStarCoins)
                    {
                        button.Star3.SetActive(true);
                    }
                }

                twoStarCoins = twoStarCoins + 100;
                threeStarCoins = threeStarCoins + 200;

                // Clears the per-run Score and Coins keys once for each unlocked level.
                PlayerPrefs.SetInt("Score", 0);
                PlayerPrefs.SetInt("Coins", 0);
            }

            button.unlocked = level.UnLocked;
            button.GetComponent<Button>().interactable = level.IsInteractable;

            // The lambda captures this iteration's level, so each button loads "Level" + its own
            // LevelText.
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                LoadLevels("Level" + level.LevelText);
            });

            x++;

            go.transform.SetParent(Spacer);
        }

    }

    private void RequestBanner()
    {

        string adUnitId = "YOUR_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Load a banner Ad
        AdRequest request = new AdRequest.Builder()
            .Build();

        bannerView.LoadAd(request);

    }
    void DeleteAll()
    {
    }

    void LoadLevels(string value)
    {
        SceneManager.LoadScene(value);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MenuScene");
    }

    private void OnDestroy()
    {
        // Releases the banner created in RequestBanner.
        bannerView.Destroy();
    }
}
