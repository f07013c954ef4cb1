/*
 * Sells shields, lives, level unlocks and three-packs of weapon items for coins, with every
 * balance kept in PlayerPrefs. Start loads the counts, the coin total and the shared lives
 * countdown. It then disables any buy button whose price the player cannot meet, whose level is
 * already unlocked or whose gating key is zero. Each buy method checks its cap, then its price,
 * then subtracts coins and saves both the coin total and the item count before showing the
 * purchase panel. That panel hides itself one second later. Update and Back keep the lives
 * countdown in step with the menu and stats scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreScript : MonoBehaviour {

    /// <summary>
    /// Working copy of the coin balance. Each purchase changes it and saves it at once, so loading
    /// another scene right after a buy loses nothing.
    /// </summary>
    private int TotalCoins;
    public Text TotalCoinstxt;
    public Text ItemPurchasedtxt;
    public Text Itemtxt;
    /// <summary>
    /// Item counts loaded once in Start. Each buy adds to these copies and saves them, while the
    /// cap checks read the saved values. Both match because every change is saved immediately.
    /// </summary>
    private int Shield;
    private int Chances;
    private int bullets;
    private int bluebullets;
    private int spikes;
    private int fire;
    private int atoms;
    private int hammer;
    private int wheel;
    private int PumpkinSpell;

    /// <summary>
    /// Grows by one with every shield bought, alongside Shield, but has no cap of its own here.
    /// </summary>
    private int TotalShield;

    public Button ShiBuy;
    public Button ChaBuy;
    public Button Lvl2;
    public Button Lvl3;
    public Button Lvl4;
    public Button Lvl5;

    public Button BullBuy;
    public Button BlueBullBuy;
    public Button SpiBuy;
    public Button FirBuy;
    public Button AtomBuy;
    public Button HamBuy;
    public Button VikBuy;
    public Button PumpBuy;

    /// <summary>
    /// NoCoins is shown when a price check fails and IPPanel after a purchase. MaxShield is shown
    /// for any item at its cap, not only shields; Itemtxt holds its message.
    /// </summary>
    public GameObject NoCoins;
    public GameObject IPPanel;
    public GameObject MaxShield;
    /// <summary>
    /// Seconds until lives refill, shared with the menu and stats scenes through the ReplayTimer
    /// key.
    /// </summary>
    private float ReplayTimer;

    public Sprite[] ChancesSprite;
    public Image ChancesImage;

    // Use this for initialization
    void Start()
    {

        // With no default given, a missing key reads as 0.
        Shield = PlayerPrefs.GetInt("Shield");
        bullets = PlayerPrefs.GetInt("bullets",0);
        bluebullets = PlayerPrefs.GetInt("bluebullets",0);
        spikes = PlayerPrefs.GetInt("spikes",0);
        fire = PlayerPrefs.GetInt("fire",0);
        atoms = PlayerPrefs.GetInt("atoms",0);
        hammer = PlayerPrefs.GetInt("hammer",0);
        wheel = PlayerPrefs.GetInt("wheel",0);
        PumpkinSpell = PlayerPrefs.GetInt("PumpkinSpell",0);
        Chances = PlayerPrefs.GetInt("Chances",0);
        TotalShield = PlayerPrefs.GetInt("TotalShield");
        TotalCoins = PlayerPrefs.GetInt("TotalCoins",0);
        TotalCoinstxt.text = TotalCoins.ToString();
        NoCoins.SetActive(false);
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);

        // Same sprite rule as the stats screen: lives minus one is the index, so 2 lives shows
        // element 1.
        if (Chances > 0)
        {
            ChancesImage.sprite = ChancesSprite[Chances - 1];
        }

        // Buttons are turned off when coins minus price is below zero, the same test the buy
        // methods make.
        if (TotalCoins - 100 < 0)
        {
            // Buttons are set only in Start. After a purchase lowers the balance, other buttons
            // stay enabled, and their methods then fall back to the NoCoins panel.
            ShiBuy.interactable = false;
        }
        // The lives button is also disabled above 2 lives, the same cap LifeBuy enforces, so 3 is
        // the most a purchase can reach.
        if ((TotalCoins - 100 < 0)||(Chances > 2))
        {
            ChaBuy.interactable = false;
        }
        // A level button stays disabled once its LevelN flag is 1 or its price is out of reach.
        // Prices for levels 2 to 5 are 1500, 2000, 2500 and 3000.
        if (PlayerPrefs.GetInt("Level2",0) == 1 || TotalCoins - 1500 < 0)
        {
            Lvl2.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level3", 0) == 1 || TotalCoins - 2000 < 0)
        {
            Lvl3.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level4", 0) == 1 || TotalCoins - 2500 < 0)
        {
            Lvl4.interactable = false;
        }
        if (PlayerPrefs.GetInt("Level5", 0) == 1 || TotalCoins - 3000 < 0)
        {
            Lvl5.interactable = false;
        }


        // A weapon pack button is on only when its numbered key holds a nonzero value and coins
        // reach 300. Key "2" goes with bullets and "1" with blue bullets.
        if ((PlayerPrefs.GetInt("2") == 0) || TotalCoins - 300 < 0)
        {
            BullBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("1") == 0) || TotalCoins - 300 < 0)
        {
            BlueBullBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("3") == 0) || TotalCoins - 300 < 0)
        {
            PumpBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("4") == 0) || TotalCoins - 300 < 0)
        {
            HamBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("5") == 0) || TotalCoins - 300 < 0)
        {
            VikBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("6") == 0) || TotalCoins - 300 < 0)
        {
            AtomBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("7") == 0) || TotalCoins - 300 < 0)
        {
            SpiBuy.interactable = false;
        }
        if ((PlayerPrefs.GetInt("8") == 0) || TotalCoins - 300 < 0)
        {
            FirBuy.interactable = false;
        }
    }

    void Update()
    {
        // Same countdown as the stats screen. When it ends, lives become 2 and are saved along
        // with the zeroed timer, and the image shows element 1.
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
        // Rounded up, so a partial second left is kept as a whole one.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
    public void Back()
    {
        // Saves the rounded timer and current lives before the menu scene loads, so the menu's
        // Start reads this scene's values.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        PlayerPrefs.SetInt("Chances", Chances);
        SceneManager.LoadScene("MenuScene");
    }

    public void ShieldBuy()
    {
        // The cap check comes first, so at 10 saved shields the cap panel shows even when coins
        // would cover the price. Example: 250 coins and 3 shields become 150 coins and 4 shields,
        // and TotalShield goes up by one.
        if (PlayerPrefs.GetInt("Shield",0) >= 10)
        {
            Itemtxt.text = string.Empty + "Maximun Shields Reached";
            MaxShield.SetActive(true);
        }

        else if (TotalCoins - 100 >= 0)
        {
            Shield = Shield + 1;
            TotalShield = TotalShield + 1;
            TotalCoins = TotalCoins - 100;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("Shield", Shield);
            PlayerPrefs.SetInt("TotalShield", TotalShield);
            ItemPurchasedtxt.text = string.Empty + "1 Shield Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 100 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void LifeBuy()
    {
        // Lives are capped above 2, read from PlayerPrefs. Example: 2 saved lives and 120 coins
        // become 3 lives and 20 coins. A later tap then shows the cap panel.
        if (PlayerPrefs.GetInt("Chances",0) > 2)
        {
            Itemtxt.text = string.Empty + "Maximun Lives Reached";
            MaxShield.SetActive(true);
        }
        
        else if (TotalCoins - 100 >= 0)
        {
            // Reloads lives from PlayerPrefs before adding one, so the sum starts from the saved
            // value, including any refill Update has saved.
            Chances = PlayerPrefs.GetInt("Chances",0);
            Chances = Chances + 1;
            TotalCoins = TotalCoins - 100;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("Chances", Chances);
            // Clearing the timer stops Update's countdown here, and Back and OnDestroy then save
            // 0, so the menu shows no countdown after a bought life.
            ReplayTimer = 0;
            if (Chances > 0)
            {
                ChancesImage.sprite = ChancesSprite[Chances - 1];
            }
            ItemPurchasedtxt.text = string.Empty + "1 Life Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 100 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void L2Buy()
    {
        // Unlocks level 2 once. The flag is set and the button disabled in the same step, so a
        // second tap cannot charge again. If the level is already unlocked, short coins still show
        // NoCoins, while enough coins do nothing.
        if (TotalCoins - 1500 >= 0 && PlayerPrefs.GetInt("Level2",0)==0)
        {
            PlayerPrefs.SetInt("Level2", 1);
            Lvl2.interactable = false;
            TotalCoins = TotalCoins - 1500;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            ItemPurchasedtxt.text = string.Empty + "Level 2 Unlocked";
            ItemPurchased();
        }
        else if (TotalCoins - 1500 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void L3Buy()
    {
        // Same pattern as level 2, at 2000 coins under the Level3 flag.
        if (TotalCoins - 2000 >= 0 && PlayerPrefs.GetInt("Level3", 0) == 0)
        {
            PlayerPrefs.SetInt("Level3", 1);
            Lvl3.interactable = false;
            TotalCoins = TotalCoins - 2000;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            ItemPurchasedtxt.text = string.Empty + "Level 3 Unlocked";
            ItemPurchased();
        }
        else if (TotalCoins - 2000 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void L4Buy()
    {
        // Same pattern as level 2, at 2500 coins under the Level4 flag.
        if (TotalCoins - 2500 >= 0 && PlayerPrefs.GetInt("Level4", 0) == 0)
        {
            PlayerPrefs.SetInt("Level4", 1);
            Lvl4.interactable = false;
            TotalCoins = TotalCoins - 2500;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            ItemPurchasedtxt.text = string.Empty + "Level 4 Unlocked";
            ItemPurchased();
        }
        else if (TotalCoins - 2500 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void L5Buy()
    {
        // Same pattern as level 2, at 3000 coins under the Level5 flag.
        if (TotalCoins - 3000 >= 0 && PlayerPrefs.GetInt("Level5", 0) == 0)
        {
            PlayerPrefs.SetInt("Level5", 1);
            Lvl5.interactable = false;
            TotalCoins = TotalCoins - 3000;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            ItemPurchasedtxt.text = string.Empty + "Level 5 Unlocked";
            ItemPurchased();
        }
        else if (TotalCoins - 3000 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void BulletBuy()
    {
        // Each purchase adds three, and the cap test is 8 or more. Counts therefore climb 0, 3, 6,
        // 9: a buy at 6 brings the total to 9, and only then does the cap block the next tap.
        if (PlayerPrefs.GetInt("bullets",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Bullets Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            bullets = bullets + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("bullets", bullets);
            ItemPurchasedtxt.text = string.Empty + " 3 Bullets Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void BlueBulletBuy()
    {
        // Same three-pack, 300-coin price and cap of 8 as BulletBuy, stored under bluebullets.
        if (PlayerPrefs.GetInt("bluebullets",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Bullets Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            bluebullets = bluebullets + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("bluebullets", bluebullets);
            ItemPurchasedtxt.text = string.Empty + " 3 Bullets Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void SpikesBuy()
    {
        // Same three-pack rule as BulletBuy, stored under spikes.
        if (PlayerPrefs.GetInt("spikes",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Spikes Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            spikes = spikes + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("spikes", spikes);
            ItemPurchasedtxt.text = string.Empty + " 3 Spikes Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void fireBuy()
    {
        // Same three-pack rule as BulletBuy, stored under fire.
        if (PlayerPrefs.GetInt("fire",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun FireBalls Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            fire = fire + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("fire", fire);
            ItemPurchasedtxt.text = string.Empty + " 3 FireBalls Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void hammerBuy()
    {
        // Same three-pack rule as BulletBuy, stored under hammer.
        if (PlayerPrefs.GetInt("hammer",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Hammers Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            hammer = hammer + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("hammer", hammer);
            ItemPurchasedtxt.text = string.Empty + " 3 Hammers Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void PumpkinBuy()
    {
        // Same three-pack rule as BulletBuy, stored under PumpkinSpell.
        if (PlayerPrefs.GetInt("PumpkinSpell",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Lanterns Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            PumpkinSpell = PumpkinSpell + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("PumpkinSpell", PumpkinSpell);
            ItemPurchasedtxt.text = string.Empty + " 3 Lanters Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void AtomsBuy()
    {
        // Same three-pack rule as BulletBuy, stored under atoms.
        if (PlayerPrefs.GetInt("atoms",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Atoms Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            atoms = atoms + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("atoms", atoms);
            ItemPurchasedtxt.text = string.Empty + " 3 Atoms Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void VikingBuy()
    {
        // Same three-pack rule as BulletBuy, but stored under the key wheel.
        if (PlayerPrefs.GetInt("wheel",0) >= 8)
        {
            Itemtxt.text = string.Empty + "Maximun Viking Shield Reached";
            MaxShield.SetActive(true);
        }
        else if (TotalCoins - 300 >= 0)
        {
            wheel = wheel + 3;
            TotalCoins = TotalCoins - 300;
            TotalCoinstxt.text = TotalCoins.ToString();
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            PlayerPrefs.SetInt("wheel", wheel);
            ItemPurchasedtxt.text = string.Empty + " 3 Viking Shield Purchased";
            ItemPurchased();
        }
        else if (TotalCoins - 300 < 0)
        {
            NoCoins.SetActive(true);
        }
    }
    public void NoCoinsPanelClose()
    {
        NoCoins.SetActive(false);
    }
    public void MaxShieldPanelClose()
    {
        MaxShield.SetActive(false);
    }
    public void BuyCoins()
    {
        // The timer is not saved here; OnDestroy saves it when this scene unloads.
        SceneManager.LoadScene("IAP");
    }
    public void ItemPurchased()
    {
        IPPanel.SetActive(true);
        // Invoke calls DeActLvlPanel by its string name after one second, so renaming that method
        // would break the auto-hide without a compile error.
        Invoke("DeActLvlPanel", 1f);
    }
    void DeActLvlPanel()
    {
        IPPanel.SetActive(false);
    }
}
