/*
 * Spawns one random obstacle in front of the camera every spwanWait seconds, adding a point per
 * spawn, while repeating timers spawn coins, magnets, shields and diamonds. Score and TotalScore
 * are loaded from PlayerPrefs in Start and saved in OnDestroy. Each frame the label is refreshed
 * and score thresholds unlock later levels once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SpwanRandomObstacles : MonoBehaviour {

	public GameObject[] obstacles;

	public bool stop;

	private int randObstacle;

	private float spwanWait =5f;

	public Text ScoreText;

	private Text HighScoreText;

	private int startWait=3;

	private int DifficultyLevel = 1;

	private int MaxDifficultyLevel = 10;

	private int ScoreToNextSpeed=50;

	private int SpeedBy=5;

	private int Score;

	private int ChanceScore;

	private int TotalScore;

	private float spawnX = 18f;


	public GameObject coin;

	public GameObject diamond;

	public GameObject NextLevelPanel;

	public int Coins;

	public GameObject Magnet;

	public GameObject Shield;


	string CLevel;

	private Transform cameraTransform;


	// Use this for initialization
	void Start () {
		
		cameraTransform=GameObject.FindGameObjectWithTag("MainCamera").transform;

		StartCoroutine(waitspwanner());

		InvokeRepeating("CreateCoins", 0.2f, 0.5f);
		InvokeRepeating("CreateMagnets", 5f,50f);

		InvokeRepeating("CreateShield", 8f,40f);
		InvokeRepeating("CreateDiamond", 10f,60f);

		Coins = PlayerPrefs.GetInt("Coins",0);
		// Score continues from the last saved value instead of starting at zero, and this feeds
		// the thresholds in LevelComplete.
		Score=PlayerPrefs.GetInt("Score",0);

		TotalScore=PlayerPrefs.GetInt("TotalScore",0);

		CLevel=SceneManager.GetActiveScene().name;

		PlayerPrefs.SetString("CurrentLvl",CLevel);

		PlayerPrefs.SetInt("SpeedBy",SpeedBy);





	}

	// Update is called once per frame
	void Update () {
		 ScoreText.text="Score: "+Score;

		 LevelComplete();



	}

	void CreateCoins()
	{
		Instantiate(coin);

	}

	void CreateMagnets()
	{
		Instantiate(Magnet);

	}

	void CreateShield()
	{
		Instantiate(Shield);

	}

	void CreateDiamond()
	{
		Instantiate(diamond);

	}
	void OnDestroy()
	{

		// Saving here lets the next scene's Start reload both totals.
		PlayerPrefs.SetInt("Score",Score);
		PlayerPrefs.SetInt("TotalScore",TotalScore);


	}

	void SpeedUp()
	{
		// After the cap is reached the threshold stops moving. Below it, speed-ups fall at scores
		// 50, 100 and so on up to 450, and DiffLevel keeps the highest level ever reached.
		if(DifficultyLevel==MaxDifficultyLevel)
		 {

		 	return ;
		 }
		 ScoreToNextSpeed+=50;
		 DifficultyLevel++;
		 if(PlayerPrefs.GetInt("DiffLevel",0)<DifficultyLevel)
		 {
		 	 PlayerPrefs.SetInt("DiffLevel",DifficultyLevel);
		 }


	}

	IEnumerator waitspwanner()
	{
		yield return new WaitForSeconds(startWait);//wait due to FindWithTagMethod

		while(!stop)
		{

			if(Score<10)
			{
				// The integer Random.Range excludes its upper bound, so only prefabs 0 and 1 are
				// picked here, and obstacles needs at least two entries.
				randObstacle=Random.Range(0,2);

			}
			else if(Score>=10)
			{
				randObstacle=Random.Range(0,obstacles.Length);

			}

			GameObject go =Instantiate(obstacles[randObstacle]);
			go.transform.SetParent(cameraTransform);
			go.transform.position=new Vector3(spawnX,0f,-7f);

			Score++;
			ChanceScore++;
			// ChanceScore rises by one per spawn, so TotalScore gains 1, then 2, then 3, which is
			// 6 after three spawns.
			TotalScore+=ChanceScore;
			if(Score==ScoreToNextSpeed) { SpeedUp(); }
			yield return new WaitForSeconds(spwanWait);
		}

	}

	void LevelComplete()

	{
		// Each LevelN flag is set once, so its panel appears only the first time. Level2 unlocks
		// in any scene, and later levels unlock only in the previous level's scene.
		if(Score>1)
		{
			if(PlayerPrefs.GetInt("Level2",0)==0)
			{
				PlayerPrefs.SetInt("Level2",1);

				NextLvlPanel();

			}//level2 1st first time;

			 if(Score>2&&CLevel.Equals("Level2"))
	         {
		        if(PlayerPrefs.GetInt("Level3",0)==0)
		        {
			       PlayerPrefs.SetInt("Level3",1);
			       NextLvlPanel();
		         }
	         }//lvl3 2nd time
	         if(Score>3&&CLevel.Equals("Level3"))
	         {
		        if(PlayerPrefs.GetInt("Level4",0)==0)
		        {
			       PlayerPrefs.SetInt("Level4",1);
			       NextLvlPanel();
		        }
	         }//lvl4 3rd time
	         if(Score>4&&CLevel.Equals("Level4"))
	         {
		        if(PlayerPrefs.GetInt("Level5",0)==0)
		        {
			       PlayerPrefs.SetInt("Level5",1);

			       NextLvlPanel();
		        }
	         }//lvl5 4th time
		}
	}


	public void NextLvlPanel()
	{
		NextLevelPanel.SetActive(true);
		// Hides the panel again after three seconds.
		Invoke("DeActLvlPanel", 3f);


	}

	void DeActLvlPanel()
	{
		NextLevelPanel.SetActive(false);

	}

}
