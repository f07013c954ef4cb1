/*
 * Drives the character shop: the children of this object are the characters, shown one at a time,
 * and the player cycles through them, buys locked ones with saved coins or confirms one to play.
 * Ownership is stored in PlayerPrefs under the character's index as a string key, where 1 means
 * owned, and costs and names come from arrays indexed the same way. The screen also continues the
 * replay countdown saved by the game-over screen, and while it runs, confirm sends the player back
 * there instead of to the levels. A purchase clears that wait, grants 3 chances and stocks the
 * character's ammunition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class CharacterSelector : MonoBehaviour
{
    GameObject[] characterList;
    int index;
    int TotalCoins;
    int Chances;
    public Text characterBuyText;
    public Text TotalCoinstxt;
    public Text characterNameText;
    public Text TimerText;
    /// <summary>
    /// Cost per character index, parallel to characterDes and to the child order; both hold nine
    /// entries, so index must stay below nine.
    /// </summary>
    int[] characterCost = new int[] { 0, 400, 300, 350, 650, 700, 600, 800,900 };
    public Image lckIMG;
    public Sprite[] PlayerStatus;
    /// <summary>
    /// Ammunition counts written to PlayerPrefs when the matching character is bought.
    /// </summary>
    int bullets;
    int bluebullets;
    int spikes;
    int fire;
    int hammer;
    int wheel;
    int PumpkinSpell;
    int atoms;
    int Shield;

    string[] characterDes = new string[] { "RedBall", "BluePlane with 10 Bullets", "PurplePlane with 10 Bullets", "Pumpkin with 10 Lanterns",
        "WoodenBall with 10 Hammer","WheelBall with 10 Wheels","AtomBall with 10 Atoms", "SpikeBall with 10 Spikes","Dragon with 10 FireBalls"};
    public Button BuyBT;
    public Button PlayBT;
    private float ReplayTimer;

    public Sprite[] ChancesSprite;
    public Image ChancesImage;

    public GameObject ClockPanel;


    // Start is called before the first frame update
    void Start()
    {

        index = PlayerPrefs.GetInt("CharacterSelected");

        // Character 0 costs nothing and is marked owned on every start, so there is always a
        // playable choice.
        PlayerPrefs.SetInt("0", 1);

        TotalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        TotalCoinstxt.text = TotalCoins.ToString();
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);

        RequestBanner();

        if (Chances > 0)
        {
            // Chances 1 to 3 map to sprites 0 to 2; with none left the image keeps its default.
            ChancesImage.sprite = ChancesSprite[Chances-1];
        }


        // Characters are the children in hierarchy order; all are hidden and only the saved one is
        // shown.
        characterList = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            characterList[i] = transform.GetChild(i).gameObject;
        }
        foreach (GameObject go in characterList)
        {
            go.SetActive(false);
        }
        if (characterList[index])
        {
            characterList[index].SetActive(true);
        }
        characterBuyText.text = characterCost[index].ToString();
        characterNameText.text = characterDes[index];

        // An owned character locks Buy and enables Play, while a locked one disables Play. Buy is
        // enabled only when the character is both unowned and affordable: with 500 coins, index 1
        // at 400 can be bought but index 4 at 650 cannot.
        if (PlayerPrefs.GetInt(index.ToString()) == 1)
        {
            lckIMG.sprite = PlayerStatus[1];
            BuyBT.interactable = false;
            PlayBT.interactable = true;


        }
        else
        {
            lckIMG.sprite = PlayerStatus[0];
            PlayBT.interactable = false;
        }
        if (TotalCoins < characterCost[index])
        {
            BuyBT.interactable = false;
        }
        else if (TotalCoins >= characterCost[index] && PlayerPrefs.GetInt(index.ToString()) == 0)
        {
            BuyBT.interactable = true;
        }
        // Stored as 1 when chances remain and 0 otherwise, the same flag the game-over screen sets
        // on replay.
        if (Chances > 0)
        {
            PlayerPrefs.SetInt("Timerend", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Timerend", 0);
        }
    }

    public void ToggleLeft()
    {


        // The current character is hidden before the index changes, and stepping left from 0 wraps
        // to the last child.
        characterList[index].SetActive(false);

        index--;
        if (index < 0)
        {
            index = characterList.Length - 1;
        }
        // Same button rules as in Start, evaluated again for the new index.
        if (PlayerPrefs.GetInt(index.ToString()) == 1)
        {
            lckIMG.sprite = PlayerStatus[1];
            BuyBT.interactable = false;
            PlayBT.interactable = true;


        }
        else
        {
            lckIMG.sprite = PlayerStatus[0];
            PlayBT.interactable = false;
        }
        if (TotalCoins < characterCost[index])
        {
            BuyBT.interactable = false;

        }
        else if (TotalCoins >= characterCost[index] && PlayerPrefs.GetInt(index.ToString()) == 0)
        {
            BuyBT.interactable = true;
        }

        characterBuyText.text = characterCost[index].ToString();
        characterNameText.text = characterDes[index];
        characterList[index].SetActive(true);
    }


    public void ToggleRight()
    {
        // Stepping right from the last child wraps to index 0.
        characterList[index].SetActive(false);

        index++;
        if (index == characterList.Length)
        {
            index = 0;
        }
        if (PlayerPrefs.GetInt(index.ToString()) == 1)
        {
            lckIMG.sprite = PlayerStatus[1];
            BuyBT.interactable = false;
            PlayBT.interactable = true;
        }
        else
        {
            lckIMG.sprite = PlayerStatus[0];
            PlayBT.interactable = false;
        }
        if (TotalCoins < characterCost[index])
        {
            BuyBT.interactable = false;

        }
        else if (TotalCoins >= characterCost[index] && PlayerPrefs.GetInt(index.ToString()) == 0)
        {
            BuyBT.interactable = true;

        }

        characterBuyText.text = characterCost[index].ToString();
        characterNameText.text = characterDes[index];
        characterList[index].SetActive(true);
    }
    public void confirm()
    {
        // A running wait is saved rounded up and sends the player to the GameOver scene. A first
        // play grants 3 chances, and later plays keep the stored count. Only the last two branches
        // save the selected character.
        if (ReplayTimer > 0)
        {
            PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
            SceneManager.LoadScene("GameOver");
        }
        else if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
            PlayerPrefs.SetInt("CharacterSelected", index);
            SceneManager.LoadScene("Levels");
        }
        else
        {
            PlayerPrefs.SetInt("Chances", PlayerPrefs.GetInt("Chances", 0));
            PlayerPrefs.SetInt("CharacterSelected", index);
            SceneManager.LoadScene("Levels");

        }



    }
    public void Back()
    {
        // Rounded up so that a wait of 4.2 seconds is saved as 5 and is not cut short.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        SceneManager.LoadScene("MenuScene");
    }
    void OnDestroy()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        bannerView.Destroy();
    }

    public void BuyCharacter()
    {
        // Buys only an unowned character the player can afford; 900 coins exactly covers index 8
        // and leaves 0.
        if (TotalCoins - characterCost[index] >= 0 && PlayerPrefs.GetInt(index.ToString()) == 0)
        {

            PlayerPrefs.SetInt("CharacterSelected", index);
            PlayerPrefs.SetInt(index.ToString(), 1);
            lckIMG.sprite = PlayerStatus[1];//full sprite index status 1
            PlayBT.interactable = true;

            TotalCoins -= characterCost[index];
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            // A purchase ends any running wait and refills chances to 3, shown by sprite 2. The
            // cleared wait reaches PlayerPrefs when Back or OnDestroy saves it.
            ReplayTimer = 0;
            TimerText.text = string.Empty + (int)ReplayTimer + "s";
            PlayerPrefs.SetInt("CharBought", 1);
            PlayerPrefs.SetInt("Chances", 3);
            ChancesImage.sprite = ChancesSprite[2];
            BuyBT.interactable = false;


            // Stocks 10 of the bought character's ammunition under its own key: 1 bluebullets, 2
            // bullets, 3 PumpkinSpell, 4 hammer, 5 wheel, 6 atoms, 7 spikes, 8 fire. Only one test
            // can match, since the selected index was just set.
            if (PlayerPrefs.GetInt("CharacterSelected") == 1)
            {
                bluebullets = 10;
                PlayerPrefs.SetInt("bluebullets", bluebullets);
            }
            if (PlayerPrefs.GetInt("CharacterSelected") == 2)
            {
                bullets = 10;
                PlayerPrefs.SetInt("bullets", bullets);
            }
            if (PlayerPrefs.GetInt("CharacterSelected") == 3)
            {
                PumpkinSpell = 10;
                PlayerPrefs.SetInt("PumpkinSpell", PumpkinSpell);
            }
            else if (PlayerPrefs.GetInt("CharacterSelected") == 7)
            {
                spikes = 10;
                PlayerPrefs.SetInt("spikes", spikes);
            }
            else if (PlayerPrefs.GetInt("CharacterSelected") == 8)
            {
                fire = 10;
                PlayerPrefs.SetInt("fire", fire);
            }
            else if (PlayerPrefs.GetInt("CharacterSelected") == 4)
            {
                hammer = 10;
                PlayerPrefs.SetInt("hammer", hammer);
            }
            else if (PlayerPrefs.GetInt("CharacterSelected") == 5)
            {
                wheel = 10;
                PlayerPrefs.SetInt("wheel", wheel);
            }
            else if (PlayerPrefs.GetInt("CharacterSelected") == 6)
            {
                atoms = 10;
                PlayerPrefs.SetInt("atoms", atoms);
            }







        }
    }
    private void Update()
    {
        // Unlike on the game-over screen, this countdown runs whatever the chance count. The clock
        // panel shows while it runs and hides at zero, which grants 2 chances.
        if (ReplayTimer > 0)
        {
            ClockPanel.SetActive(true);
            ReplayTimer -= Time.deltaTime;
            TimerText.text = string.Empty + (int)ReplayTimer + "s";
            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                PlayerPrefs.SetInt("ReplayTimer", (int)ReplayTimer);
                Chances = 2;
                PlayerPrefs.SetInt("Chances", Chances);
                ChancesImage.sprite = ChancesSprite[1];
                ClockPanel.SetActive(false);

            }
        }
    }
    //Banner ad
    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a standard banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

    }
    /// <summary>
    /// Created by RequestBanner during Start and destroyed in OnDestroy.
    /// </summary>
    private BannerView bannerView;

}
