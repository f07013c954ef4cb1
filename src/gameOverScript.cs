/*
 * Runs on the game-over screen. It restarts time and raises the HighCoins and per-level "_star"
 * bests when this run's Coins or Score beat them, then shows the coin count each frame. When the
 * screen is destroyed, the run's Score and Coins keys are cleared and SpeedBy is set to 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class gameOverScript : MonoBehaviour {

    private int Score;
    private int Coins;
    public Text coinCounter;

	void Start () {

        Time.timeScale = 1;
        Score = PlayerPrefs.GetInt("Score", 0);
        Coins = PlayerPrefs.GetInt("Coins", 0);

        if (PlayerPrefs.GetInt("HighCoins") < Coins)
        {
            PlayerPrefs.SetInt("HighCoins", Coins);
        }

        string currentLevel = PlayerPrefs.GetString("CurrentLvl", "Levels");
        string LevelScore = currentLevel + "_star";

        if (PlayerPrefs.GetInt(LevelScore, 0) < Score)
        {
            PlayerPrefs.SetInt(LevelScore, Score);
        }

    }
	
	void Update () {

        coinCounter.text = "Coins: " + Coins;
    }

    private void OnDestroy()
    {
        PlayerPrefs.DeleteKey("Coins");
        PlayerPrefs.DeleteKey("Score");
        PlayerPrefs.SetInt("SpeedBy", 5);
    }

}
