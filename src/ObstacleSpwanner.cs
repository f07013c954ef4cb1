/*
 * Moves this rigidbody along x at a speed that grows with score and, on repeating timers, spawns
 * obstacles, coins and pickups at its own position. Start reads the run's Score and lives from
 * PlayerPrefs, takes the level's target MaxScore from the scene name and starts the timers. Each
 * SpawnObs call is worth one point: it picks an obstacle, raises Score, may queue a heart, unlocks
 * levels and raises speed. Score carries across scene reloads because OnDestroy saves it and Start
 * reads it back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ObstacleSpwanner : MonoBehaviour
{
    private Transform obsTransform;
    public GameObject[] obsprefabs;
    private Vector3 startOffset;

    public GameObject Coin;
    public GameObject Diamond;
    public GameObject Magnet;
    public GameObject Shield;
    public GameObject Crystal;
    public GameObject Gift;
    public GameObject Heart;
    public GameObject MaxScorePanel;

    int DifficultyLevel = 1;
    int MaxDifficultyLevel = 9;
    /// <summary>
    /// Score at which the next speed step happens; PlayerSpeed moves it up by 10 each time (10, 20,
    /// 30 ...).
    /// </summary>
    int ScoreToNextSpeed = 10;
    int SpeedBy = 5;
    float PlSpeed = 3.5f;
    /// <summary>
    /// Chances is read only in Start, so heart spawning uses the life count from scene load.
    /// </summary>
    int Score, ChanceScore, TotalScore, HighScore, Chances;
    string CLevel;
    public Text ScoreText;
    public Text LevelScoreText;
    Text HighScoreText;

    Rigidbody rb;
    public Image GameProgress;
    float MaxScore, ratio;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        Score = PlayerPrefs.GetInt("Score", 0);
        TotalScore = PlayerPrefs.GetInt("TotalScore", 0);
        HighScore = PlayerPrefs.GetInt("HighScore", 0);
        Chances = PlayerPrefs.GetInt("Chances", 0);

        // Coins come every 0.5 s; the rarer pickups first appear after 20 to 60 s and then repeat
        // every 36 to 60 s.
        InvokeRepeating("CreateCoins", 0.2f, 0.5f);
        InvokeRepeating("CreateMagnets", 20f, 43.6f);
        InvokeRepeating("CreateShield", 30f, 60.4f);
        InvokeRepeating("CreateDiamond", 42.8f, 36f);
        InvokeRepeating("CreateCrystals", 50f, 50.4f);
        InvokeRepeating("CreateGift", 60f, 45.4f);
        CLevel = SceneManager.GetActiveScene().name;
        PlayerPrefs.SetString("CurrentLvl", CLevel);
        PlayerPrefs.SetInt("SpeedBy", SpeedBy);

        // The scene name sets the target: Level1 needs 25 points, and each later level needs 25
        // more, up to 125 for Level5.
        if (CLevel.Equals("Level1")){ MaxScore = 25;}
        else if (CLevel.Equals("Level2")){ MaxScore = 50;}
        else if (CLevel.Equals("Level3")){ MaxScore = 75;}
        else if (CLevel.Equals("Level4")){ MaxScore = 100;}
        else if (CLevel.Equals("Level5")){ MaxScore = 125;}
        // The target banner shows only near the start of a run, while the carried-over Score is
        // below 2.
        if (Score < 2) { MaxPanel(); }
        // Level4 spaces obstacles 8 s apart instead of 6 s.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level4")) { InvokeRepeating("SpawnObs", 0.8f, 8f); }
        else { InvokeRepeating("SpawnObs", 0.8f, 6f); }
        ScoreText.text = "Score: " + Score;
        CurrentGameProgress();
    }
    // Update is called once per frame
    void Update()
    {
        // Only x changes, by PlSpeed units per second; at 3.5 that is 0.175 units in a 0.05 s
        // frame.
        rb.MovePosition(new Vector3(transform.position.x + Time.deltaTime * PlSpeed, transform.position.y, transform.position.z));
    }

    void SpawnObs()
    {
        GameObject obs;
        // With MaxScore 25, scores 0 to 23 draw a random prefab from all but the last two, because
        // Random.Range's int upper bound is exclusive. Scores 24 and above spawn the last prefab.
        if (Score <= MaxScore - 2)
        {
            obs = Instantiate(obsprefabs[Random.Range(0, (obsprefabs.Length - 2))]);
            obs.transform.position = transform.position;
        }
        else if(Score >= MaxScore - 1)
        {
            obs = Instantiate(obsprefabs[obsprefabs.Length - 1]);
            obs.transform.position = transform.position;
        }
        Score = Score + 1;
        ChanceScore++;
        ScoreText.text = "Score: " + Score;
        // Reaching the target saves Score and TotalScore at once, before LevelComplete runs.
        if (Score >= MaxScore)
        {
            PlayerPrefs.SetInt("Score", Score);
            PlayerPrefs.SetInt("TotalScore", TotalScore);
        }
        if (Chances <= 2)
        {
            // Hearts come only at these scores, one past each of the first four targets, and only
            // while lives at scene load were 2 or fewer.
            if (Score == 26 || Score == 51 || Score == 76 || Score == 101) { Invoke("CreateLife", 0.1f); }
        }
        LevelComplete();
        // This is an exact match, so speed rises only when Score lands on the current threshold.
        if (Score == ScoreToNextSpeed) { PlayerSpeed(); }
        CurrentGameProgress();
    }

    void CurrentGameProgress()
    {
        // MaxScore is a float, so this is real division: 10 of 25 scales the bar to 0.4 of its
        // width.
        ratio = Score / MaxScore;
        GameProgress.rectTransform.localScale = new Vector3(ratio, 1, 1);
    }
    public void PlayerSpeed()
    {
        // DifficultyLevel runs from 1 to 9, so PlSpeed can rise nine times, from 3.5 to 12.5.
        if (DifficultyLevel <= MaxDifficultyLevel)
        {
            PlSpeed = PlSpeed + 1;
            PlayerPrefs.SetFloat("PlSpeed", PlSpeed);
            DifficultyLevel++;
            ScoreToNextSpeed = ScoreToNextSpeed + 10;
        }
    }
    void CreateCoins()
    {
        // Coins and pickups stop once Score passes MaxScore; CreateLife has no such limit.
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Coin);
            prefab.transform.position = transform.position;
        }
    }

    void CreateMagnets()
    {
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Magnet);
            prefab.transform.position = transform.position;
        }

    }

    void CreateShield()
    {
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Shield);
            prefab.transform.position = transform.position;
        }
    }

    void CreateDiamond()
    {      
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Diamond);
            prefab.transform.position = transform.position;
        }
    }

    void CreateCrystals()
    {
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Crystal);
            prefab.transform.position = transform.position;
        }
    }
     
    void CreateGift()
    {
        if (Score <= MaxScore)
        {
            GameObject prefab = Instantiate(Gift);
            prefab.transform.position = transform.position;
        }

    }
    
    void CreateLife()
    {
        GameObject prefab = Instantiate(Heart);
        prefab.transform.position = transform.position;
    }

    void LevelComplete()
    {
        // Finishing any scene unlocks Level2. Each later key is set only from the scene before it,
        // and the GetInt checks keep each pair from being written again.
        if (Score >= MaxScore)
        {
            if (PlayerPrefs.GetInt("Level2", 0) == 0)
            {
                PlayerPrefs.SetInt("Level2", 1);
                PlayerPrefs.SetInt("L1Finish", 1);
            }
            if (CLevel.Equals("Level2") && PlayerPrefs.GetInt("Level3", 0) == 0)
            {
                PlayerPrefs.SetInt("Level3", 1);
                PlayerPrefs.SetInt("L2Finish", 1);
            }
            if (CLevel.Equals("Level3") && PlayerPrefs.GetInt("Level4", 0) == 0)
            {
                PlayerPrefs.SetInt("Level4", 1);
                PlayerPrefs.SetInt("L3Finish", 1);
            }
            if (CLevel.Equals("Level4") && PlayerPrefs.GetInt("Level5", 0) == 0)
            {
                PlayerPrefs.SetInt("Level5", 1);
                PlayerPrefs.SetInt("L4Finish", 1);
            }
            if (CLevel.Equals("Level5"))
            {
                PlayerPrefs.SetInt("L5Finish", 1);
            }
        }
    }

    public void MaxPanel()
    {
        MaxScorePanel.SetActive(true);
        LevelScoreText.text = "Score " + MaxScore + " to Finish Level";
        // The banner stays up for 2 s of scaled time.
        Invoke("DeActLvlPanel", 2f);
    }
    void DeActLvlPanel()
    {
        MaxScorePanel.SetActive(false);
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Score", Score);
        // ChanceScore counts only the points earned since this scene loaded, so each life adds
        // just its own points to the total.
        TotalScore = TotalScore + ChanceScore;
        PlayerPrefs.SetInt("TotalScore", TotalScore);
        if (HighScore < Score) { PlayerPrefs.SetInt("HighScore", Score); }
    }
}
