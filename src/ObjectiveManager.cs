/*
 * Drives an objectives screen. Start reads saved progress counters from PlayerPrefs and swaps each
 * objective's image to the completed sprite when its condition holds. It also shows the chances
 * sprite. While ReplayTimer is above zero, Update counts it down each frame, and when it reaches
 * zero Chances is refilled to 2. Back and OnDestroy write the remaining timer, rounded up, back to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ObjectiveManager : MonoBehaviour {

    private int TotalScore;
    private int TotalCoins;
    private int Shield;
    private int Diamonds;
    private int ChanceCoins;
    private int Chances;
    private int L1Finish;
    private int L2Finish;
    private int L3Finish;
    private int L4Finish;
    private int L5Finish;

    public Image Obj1Comp;
    public Image Obj2Comp;
    public Image Obj3Comp;
    public Image Obj4Comp;
    public Image Obj5Comp;
    public Image Obj6Comp;
    public Image Obj7Comp;
    public Image Obj8Comp;
    public Image Obj9Comp;
    public Image Obj10Comp;
    public Image Obj11Comp;
    public Sprite ObjComp;


    int index;

    /// <summary>
    /// Seconds until chances refill; saved as a whole number in PlayerPrefs but counted down here
    /// as a float.
    /// </summary>
    private float ReplayTimer;

    public Sprite[] ChancesSprite;
    public Image ChancesImage;


    void Start ()
    {
        TotalScore = PlayerPrefs.GetInt("TotalScore",0);
        TotalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        Shield = PlayerPrefs.GetInt("Shield", 0);
        Diamonds = PlayerPrefs.GetInt("Diamonds", 0);
        ChanceCoins = PlayerPrefs.GetInt("ChanceCoins", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        L1Finish = PlayerPrefs.GetInt("L1Finish", 0);
        L2Finish = PlayerPrefs.GetInt("L2Finish", 0);
        L3Finish = PlayerPrefs.GetInt("L3Finish", 0);
        L4Finish = PlayerPrefs.GetInt("L4Finish", 0);
        L5Finish = PlayerPrefs.GetInt("L5Finish", 0);

        if (Chances > 0)
        {
            ChancesImage.sprite = ChancesSprite[Chances - 1];
        }

        // Timerend is 1 while any chances remain and 0 when none do.
        if (Chances > 0)
        {
            PlayerPrefs.SetInt("Timerend", 1);

        }
        else
        {

            PlayerPrefs.SetInt("Timerend", 0);
        }
        

        if (L1Finish == 1)
        Obj1Comp.sprite = ObjComp;

        // Objectives 2 and 4 are coin tiers of 1000 and 5000 total coins, so 5000 coins completes
        // both.
        if (TotalCoins >= 1000 )
          Obj2Comp.sprite = ObjComp;

        if (L2Finish == 1 )
            Obj3Comp.sprite = ObjComp;

        if (TotalCoins >= 5000)
            Obj4Comp.sprite = ObjComp;

        if (Diamonds >= 10)
            Obj5Comp.sprite = ObjComp;

       // Objective 6 completes if any of the keys "1" through "8" holds 1; keys never saved read
       // as 0.
       if (PlayerPrefs.GetInt("1") == 1 || PlayerPrefs.GetInt("2") == 1 || PlayerPrefs.GetInt("3") == 1 || PlayerPrefs.GetInt("4") == 1 ||PlayerPrefs.GetInt("5") == 1 || PlayerPrefs.GetInt("6") == 1 || PlayerPrefs.GetInt("7") == 1 || PlayerPrefs.GetInt("8") == 1  )
            Obj6Comp.sprite = ObjComp;


        if (Shield >= 10)
            Obj7Comp.sprite = ObjComp;

        if (ChanceCoins >= 100)
            Obj8Comp.sprite = ObjComp;


        if (L3Finish == 1)
            Obj9Comp.sprite = ObjComp;

        if (L4Finish == 1)
            Obj10Comp.sprite = ObjComp;

        if (L5Finish == 1)
            Obj11Comp.sprite = ObjComp;
    }


void Update()
    {
        if(ReplayTimer > 0)
        {
            ReplayTimer -= Time.deltaTime;

            // The refill happens once: ReplayTimer is set to 0 so the outer check stops counting,
            // and the saved timer and Chances are updated at the same moment.
            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                PlayerPrefs.SetInt("ReplayTimer", (int)ReplayTimer);
                Chances = 2;
                PlayerPrefs.SetInt("Chances", 2);
                // Index 1 matches Chances 2 under the Chances - 1 mapping used in Start.
                ChancesImage.sprite = ChancesSprite[1];
            }

        }
    }

    public void Back()
    {
        // Rounding up saves, for example, 12.3 seconds left as 13, so a running timer is never
        // saved as 0 before it expires.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        PlayerPrefs.SetInt("Chances", Chances);
        SceneManager.LoadScene("MenuScene");
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
}
