/*
 * Runs the player ball. Start loads lives, coins, shields and weapon counts from PlayerPrefs and
 * freezes time for a countdown. Update then handles touch jumps and the shield and magnet timers.
 * Triggers collect pickups into local counts. A collision without a shield, or reaching the
 * finish, calls Die, which writes every count back to PlayerPrefs. On a crash, Die runs before
 * explo destroys the object, so the saved lives are already updated when the scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    private Vector3 jumpForce = new Vector3(0f, 250f, 0f);
    public AudioClip audio_tap;

    public AudioClip audio_coin;
    public AudioClip audio_gift;
    public AudioClip audio_diamond;
    public AudioClip audio_shield;
    public AudioClip audio_heart;
    private ParticleSystem ballParticles;

    public GameObject explosion;
    public Text coinCounter;

    public Text shieldCounter, bulletCounter, bluebulletCounter, spikesCounter, fireCounter, hammerCounter, wheelCounter, pumpkinCounter, atomCounter;
    public Text ShieldTimeCounter;
    public Text StartCounter;
    public Text GiftCounter;
    Text HighCoinCounter;
   
    /// <summary>
    /// Chances is the life count; the image shows ChancesSprite[Chances - 1]. ChanceCoins counts
    /// only the coins gained since this scene loaded.
    /// </summary>
    int Chances, Coins, Score, HighCoins,HighScore,TotalCoins, ChanceCoins, TotalScore;
    int Shield, Diamonds, TimerCount, bullets, bluebullets, spikes, fire, hammer, wheel, PumpkinSpell, atoms, CharSelected, Crystals, Gifts, TotalShield;

    public Sprite[] ChancesSprite;
    public Image ChancesImage;
    public GameObject ShieldCover;
    public bool playerShield;
    public bool start;
    public float ShieldTimer;
    public bool coinMagnet;
    public float Timer;
    /// <summary>
    /// The countdown drops by a fixed 0.05 per frame rather than by deltaTime, because timeScale is
    /// 0 while it runs. From 4 it shows 3, 2 and 1 for about 20 frames each, then shows TAP at
    /// 0.95.
    /// </summary>
    public float startcnt = 4f;
    public float PlSpeed = 3.5f;

    public GameObject shot;
    public Transform shotSpawn;
    public GameObject pauseBT, GiftPanel, ShieldBT;
    private GameObject bullet, bluebullet, Spikes, fires, woodhammer, wheelball, pumpkin, atom;
    AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

    Rigidbody rb;
    bool die;
    bool FinishGame;
    private Transform lookAt;
    private Vector3 startOffset;

    public GameObject endParticles;
    Vector3 EPOffset;
    // Use this for initialization
    void Start()
    {

        rb = GetComponent<Rigidbody>();

        gameObject.AddComponent<AudioSource>();
        source.clip = audio_tap;
        source.playOnAwake = false;
        // Freezes physics and scaled-time Invokes until the countdown ends.
        Time.timeScale = 0;

        Coins = PlayerPrefs.GetInt("Coins", 0);
        Diamonds = PlayerPrefs.GetInt("Diamonds", 0);
        Crystals = PlayerPrefs.GetInt("Crystals", 0);
        Shield = PlayerPrefs.GetInt("Shield", 0);
        TotalShield = PlayerPrefs.GetInt("TotalShield", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);
        Score = PlayerPrefs.GetInt("Score", 0);
        bullets = PlayerPrefs.GetInt("bullets",0);
        bluebullets = PlayerPrefs.GetInt("bluebullets", 0);
        spikes = PlayerPrefs.GetInt("spikes",0);
        fire = PlayerPrefs.GetInt("fire", 0);
        hammer = PlayerPrefs.GetInt("hammer",0);
        wheel = PlayerPrefs.GetInt("wheel", 0);
        PumpkinSpell = PlayerPrefs.GetInt("PumpkinSpell",0);
        atoms = PlayerPrefs.GetInt("atoms",0);
        ShieldTimer = PlayerPrefs.GetInt("ShieldTimer", 0);
        HighCoins = PlayerPrefs.GetInt("HighCoins", 0);
        // With no key this returns 0, and then none of the weapon counters below gets a value.
        CharSelected = PlayerPrefs.GetInt("CharacterSelected");

        coinCounter.text = string.Empty + Coins;
        // Only the counter for the selected character is filled.
        if (CharSelected == 1) { bluebulletCounter.text = string.Empty + bluebullets; }
        if (CharSelected == 2) { bulletCounter.text = string.Empty + bullets; }
        if (CharSelected == 3) { pumpkinCounter.text = string.Empty + PumpkinSpell; }
        if (CharSelected == 4) { hammerCounter.text = string.Empty + hammer; }
        if (CharSelected == 5) { wheelCounter.text = string.Empty + wheel; }
        if (CharSelected == 6) { atomCounter.text = string.Empty + atoms; }
        if (CharSelected == 7) { spikesCounter.text = string.Empty + spikes; }
        if (CharSelected == 8) { fireCounter.text = string.Empty + fire; }

        // For example, 3 lives shows sprite index 2. With 0 lives the run cannot start, so the
        // player goes straight to GameOver.
        if (Chances > 0) { ChancesImage.sprite = ChancesSprite[Chances-1]; }

        else
        {
            PlayerPrefs.SetInt("Chances", 0);
            PlayerPrefs.SetInt("GameOver", 1);
            SceneManager.LoadScene("GameOver");
        }
        // Needs an object tagged spwanertag in the scene; the x gap to it goes into startOffset.
        lookAt = GameObject.FindGameObjectWithTag("spwanertag").transform;
        startOffset.x = transform.position.x - lookAt.position.x;

        // End particles appear 4 units ahead of the player on x.
        EPOffset = new Vector3(4, 0f, 0f);

    }

    // Update is called once per frame
    void Update()
    {
        if (startcnt >= 0)
        {
            startcnt -= 0.05f;
            if ((int)startcnt <= 0)
            {
                StartCounter.text = "TAP!";
                // Invoke uses scaled time, so at timeScale 0.1 the 0.1 s delay lasts about 1 real
                // second before InitiateGame restores normal speed.
                Time.timeScale = 0.1f;
                Invoke("InitiateGame", 0.1f);
                startcnt = -1;
            }
            else
            {
                pauseBT.SetActive(false);
                ShieldBT.SetActive(false);
                StartCounter.text = (int)startcnt + string.Empty;
            }
        }        

        // Touches are ignored while time is frozen. Velocity is zeroed first, so each tap gives
        // the same upward push no matter how fast the ball is falling.
        if (Time.timeScale != 0 && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            rb.velocity = Vector3.zero;
            rb.AddForce(jumpForce);
            PlaySound();
        }

        if (playerShield)
        {
            ShieldCover.SetActive(true);
            shieldCounter.enabled = false;
            ShieldTimeCounter.enabled = true;
            // Counts down in scaled seconds, and the text shows the truncated value, so 9.7 shows
            // "9 s". At zero the tag goes back to "player", which OnCollisionEnter checks.
            ShieldTimer -= 1 * Time.deltaTime;
            ShieldTimeCounter.text = string.Empty + (int)ShieldTimer + " s";
            if (ShieldTimer <= 0)
            {
                playerShield = false;
                ShieldCover.SetActive(false);
                ShieldTimeCounter.enabled = false;
                shieldCounter.enabled = true;
                ShieldTimer = 0;
                gameObject.tag = "player";
                ShieldTimeCounter.text = string.Empty;
            }
        }
        if (coinMagnet)
        {
            // The magnet lasts 10 scaled seconds from pickup; picking up another magnet does not
            // reset Timer.
            Timer += 1 * Time.deltaTime;
            if (Timer >= 10) 
            {
                coinMagnet = false;
                Timer = 0; 
            }
        }

        if (coinMagnet)
        {
            GameObject[] coin;
            coin = GameObject.FindGameObjectsWithTag("coin");
            foreach (GameObject C in coin)
            {
                if (C != null)
                {
                    // Coins within 8 units move toward the player at 10 units per second.
                    if (Vector3.Distance(C.transform.position, gameObject.transform.position) < 8)
                        C.transform.Translate((gameObject.transform.position - C.transform.position).normalized * 10 * Time.deltaTime, Space.World);                       
                }
            }
        }
    }
    void InitiateGame() {
        StartCounter.enabled = false;
        Time.timeScale = 1;
        pauseBT.SetActive(true);
        ShieldBT.SetActive(true);
    }
    /// <summary>
    /// Called by ShieldBT: spends one saved shield and raises it for the saved ShieldTimer seconds,
    /// 10 when none is saved.
    /// </summary>
    public void UseShield()
    {
        // Shield is read again from PlayerPrefs, because pickups and collisions write the count
        // there.
        Shield = PlayerPrefs.GetInt("Shield", 0);
        if (Shield > 0 && !playerShield)
        {
            Shield -= 1;
            PlayerPrefs.SetInt("Shield", Shield);
            shieldCounter.text = string.Empty + Shield;
            ShieldTimer = PlayerPrefs.GetInt("ShieldTimer", 10);
            playerShield = true;
            gameObject.tag = "playershield";
        }
    }
    /// <summary>
    /// Every throw method spawns the same shot prefab at shotSpawn and differs only in which count
    /// it spends and which counter it updates; each does nothing when its count is 0.
    /// </summary>
    public void ShootBullet()
    {
        if (bullets > 0)
        {
            bullet = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            bullets -= 1;
            bulletCounter.text = string.Empty + bullets;
        }

    }
    public void ShootBlueBullet()
    {
        if (bluebullets > 0)
        {
            bluebullet = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            bluebullets -= 1;
            bluebulletCounter.text = string.Empty + bluebullets;
        }
    }


    public void ShootSpikes()
    {
        if (spikes > 0)
        {
            Spikes = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            spikes -= 1;
            spikesCounter.text = string.Empty + spikes;
        }
    }

    public void DragonFire()
    {
        if (fire > 0)
        {
            fires = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            fire -= 1;
            fireCounter.text = string.Empty + fire;
        }
    }


    public void HammerThrow()
    {
        if (hammer > 0)
        {
            woodhammer = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            hammer -= 1;
            hammerCounter.text = string.Empty + hammer;
        }
    }

    public void WheelThrow()
    {
        if (wheel > 0)
        {
            wheelball = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            wheel -= 1;
            wheelCounter.text = string.Empty + wheel;
        }
    }


    public void PumpSpell()
    {
        if (PumpkinSpell > 0)
        {
            pumpkin = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            PumpkinSpell -= 1;
            pumpkinCounter.text = string.Empty + PumpkinSpell;
        }
    }
    public void atomThrow()
    {
        if (atoms > 0)
        {
            atom = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            atoms -= 1;
            atomCounter.text = string.Empty + atoms;
        }
    }


    void OnCollisionEnter(Collision col)
    {
        Shield = PlayerPrefs.GetInt("Shield", 0);
        // Without a shield, any collision kills; die and FinishGame prevent a second Die from
        // further contacts before the object is destroyed or the finish scene loads.
        if (gameObject.tag == "player" && playerShield == false && !die && !FinishGame)
        {
            // Writes back the count read just above, so the stored shield number is unchanged by
            // the crash.
            PlayerPrefs.SetInt("Shield", Shield);
            pauseBT.SetActive(false);
            ShieldBT.SetActive(false);
            // die is set before Die so that later contacts fall through. Die saves the state
            // before explo destroys this object.
            die = true;
            Die();
            explo();
        }

        else {
            // Every other case, including a shielded hit or a contact after death or finish, ends
            // the shield at once and resets the tag, so a shield absorbs one hit.
            playerShield = false;
            ShieldCover.SetActive(false);
            ShieldTimer = 0;
            gameObject.tag = "player";
            ShieldTimeCounter.enabled = false;
            shieldCounter.enabled = true;
            shieldCounter.text = string.Empty + Shield;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "coin")
        {
            source.PlayOneShot(audio_coin, 0.1f);
            Destroy(other.gameObject);
            Coins = Coins + 1;
            ChanceCoins = ChanceCoins + 1;
            coinCounter.text = string.Empty + Coins;
        }
        else if (other.gameObject.tag == "magnet")
        {
            source.PlayOneShot(audio_shield, 0.5f);
            Destroy(other.gameObject);
            coinMagnet = true;
        }
        else if (other.gameObject.tag == "shield")
        {
            source.PlayOneShot(audio_shield, 0.5f);
            // A shield pickup goes straight into PlayerPrefs, so it is kept even if the run ends
            // without Die.
            Shield = PlayerPrefs.GetInt("Shield", 0);
            TotalShield = PlayerPrefs.GetInt("TotalShield", 0);
            Shield = Shield + 1;
            TotalShield = TotalShield + 1;
            shieldCounter.text = string.Empty + Shield;
            PlayerPrefs.SetInt("Shield", Shield);
            PlayerPrefs.SetInt("TotalShield", TotalShield);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "diamond")
        {
            source.PlayOneShot(audio_diamond, 0.5f);
            Destroy(other.gameObject);
            // Diamonds and crystals are each worth 5 coins, and their own count goes up by one.
            Coins = Coins + 5;
            ChanceCoins = ChanceCoins + 5;
            Diamonds = Diamonds + 1;
            coinCounter.text = string.Empty + Coins;
        }
        else if (other.gameObject.tag == "crystal")
        {
            source.PlayOneShot(audio_diamond, 0.5f);
            Destroy(other.gameObject);
            Coins = Coins + 5;
            ChanceCoins = ChanceCoins + 5;
            Crystals = Crystals + 1;
            coinCounter.text = string.Empty + Coins;
        }
        else if (other.gameObject.tag == "gift")
        {
            source.PlayOneShot(audio_gift, 0.2f);
            Destroy(other.gameObject);
            Gifts = Gifts + 1;
            // The int overload excludes the upper bound, so a gift gives 5 to 49 coins. The amount
            // shows in the panel for 0.8 scaled seconds.
            int rand = Random.Range(5, 50);
            Coins = Coins + rand;
            ChanceCoins = ChanceCoins + rand;
            coinCounter.text = string.Empty + Coins;
            GiftCounter.text = string.Empty + rand;
            GiftPanel.SetActive(true);
            Invoke("GiftInactive", 0.8f);
        }
        else if (other.gameObject.tag == "heart")
        {
            source.PlayOneShot(audio_heart, .5f);
            Destroy(other.gameObject);
            // Lives go no higher than ChancesSprite has sprites for.
            if (Chances < ChancesSprite.Length) { Chances += 1; }
            // For example, 2 lives with 3 sprites becomes 3 and shows sprite index 2.
            ChancesImage.sprite = ChancesSprite[Chances - 1];
            PlayerPrefs.SetInt("LifeGiven", 1);
        }
        else if (other.gameObject.tag == "finish")
        {
            // FinishGame must be set before Die so that Die restores lives to 3 instead of
            // spending one.
            FinishGame = true;
            PlayerPrefs.SetInt("LifeGiven", 0);
            Die();
            Time.timeScale = 0.5f;
            Destroy(other.gameObject);
            Instantiate(endParticles, transform.position + EPOffset, new Quaternion());
            // At timeScale 0.5 this 1 s delay lasts about 2 real seconds before the finish scene
            // loads.
            Invoke("FG", 1f);
        }

    }
    
    void GiftInactive()
    {
        GiftPanel.SetActive(false);
    }
    public void FG()
    {
        SceneManager.LoadScene("LevelFinishScene");
    }
    IEnumerator playAnimation()
    {
        yield return new WaitForSeconds(0.5f);
    }
    void Die()
    {
        // A crash spends one life; for example, 1 becomes 0, and the next scene then treats the
        // game as over.
        if (FinishGame)
        {
            Chances = 3;
        }
        else
        {
            Chances--;                              
        }
        ShieldTimer = PlayerPrefs.GetInt("ShieldTimer", 0);
        
        PlayerPrefs.SetInt("Chances", Chances);
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetInt("Score", Score);

        // Only this scene's coins are added to the lifetime total, so a life is not counted twice.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + ChanceCoins);

        TotalScore = PlayerPrefs.GetInt("TotalScore", 0);
        PlayerPrefs.SetInt("TotalScore", TotalScore);
        PlayerPrefs.SetInt("Shield", Shield);
        PlayerPrefs.SetInt("TotalShield", TotalShield);
        PlayerPrefs.SetInt("Diamonds", Diamonds);
        PlayerPrefs.SetInt("Crystals", Crystals);
        PlayerPrefs.SetInt("bullets", bullets);
        PlayerPrefs.SetInt("bluebullets", bluebullets);
        PlayerPrefs.SetInt("PumpkinSpell", PumpkinSpell);
        PlayerPrefs.SetInt("spikes", spikes);
        PlayerPrefs.SetInt("fire", fire);
        PlayerPrefs.SetInt("hammer", hammer);
        PlayerPrefs.SetInt("wheel", wheel);
        PlayerPrefs.SetInt("atoms", atoms);
        if (PlayerPrefs.GetInt("ChanceCoins", 0) < 5) { PlayerPrefs.SetInt("ChanceCoins", ChanceCoins);  }
        if (HighCoins < Coins) { PlayerPrefs.SetInt("HighCoins", Coins); }
        // A per-scene key, for example HighCoinsLevel2, always takes the current Coins.
        PlayerPrefs.SetInt("HighCoins" + SceneManager.GetActiveScene().name, Coins);

        Time.timeScale = 0.5f;
       
        
    }

    void explo()
    {
        // The explosion is spawned before the player is destroyed, at the player's last position.
        Instantiate(explosion, transform.position, new Quaternion());
        Destroy(gameObject);
    }
    void PlaySound()
    {
        source.PlayOneShot(audio_tap, 0.5f);
    }
}
