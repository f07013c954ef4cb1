/*
 * Runs the main menu: it slows game time to 0.8, shows a countdown panel while the lives refill
 * timer runs, and routes each menu button to its scene. ChangeChar, Objective, Stats, Store and
 * IAP first save the timer, rounded up, and the lives count. On the first visit they store 3 lives
 * and set HasPlayed, so the next scene reads a consistent state. Play instead sends the player to
 * the GameOver scene while a countdown is pending.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class uiManager : MonoBehaviour {

    public Button[] buttons;
    private int Chances;
    private float ReplayTimer;
    public GameObject ClockPanel;
    public Text TimerText;
	// Use this for initialization
	void Start () {
        // The menu runs at 0.8 speed, and Pause restores the same value.
        Time.timeScale = 0.8f;
        Chances = PlayerPrefs.GetInt("Chances",0);
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
    }

// Update is called once per frame
void Update () {
        // Unlike the store and stats scripts, the refill here saves only Chances. The timer key is
        // written as 0 later by OnDestroy or a button, since the field ends at 0.
        if (ReplayTimer > 0)
        {
            ClockPanel.SetActive(true);
            ReplayTimer -= Time.deltaTime;
            // The cast truncates, so 4.7 seconds shows as 4s.
            TimerText.text = string.Empty + ((int)ReplayTimer) + "s";
            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                Chances = 2;
                PlayerPrefs.SetInt("Chances", 2);
                ClockPanel.SetActive(false);
            }
        }
    }

    public void gameOverActivated()
    {
        // Shows every button in the buttons array; nothing in this script hides them again.
        foreach(Button button in buttons)
        {
            button.gameObject.SetActive(true);
        }
    }
    public void Play() {
        // Order matters: a pending countdown wins and sends the player to GameOver. Otherwise, the
        // gameexit flag or at least one life opens Levels with lives unchanged. A first-time
        // player with no lives gets 3 and HasPlayed is set. Anyone else with no lives still
        // reaches Levels with the stored count.
        if (ReplayTimer > 0)
        {
            PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
            SceneManager.LoadScene("GameOver");
        }

        else if (PlayerPrefs.GetInt("gameexit", 0) == 1 || Chances >= 1) {
            PlayerPrefs.SetInt("Chances", Chances);
            SceneManager.LoadScene("Levels");
        }

        else if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
            SceneManager.LoadScene("Levels");
        }
        else
        {
            PlayerPrefs.SetInt("Chances", Chances);
            SceneManager.LoadScene("Levels");
        }
    }

    public void ChangeChar(){
        // After the first call, HasPlayed is 1, so later calls from any menu button keep the
        // current count instead of resetting it to 3.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
            {
                PlayerPrefs.SetInt("Chances", 3);
                PlayerPrefs.SetInt("HasPlayed", 1);
            }
            else {
                PlayerPrefs.SetInt("Chances", Chances);
            }
        SceneManager.LoadScene("CharaterSelector");
    }

    public void Pause(){
		// Toggles between the menu's 0.8 set in Start and 0.
		if(Time.timeScale > 0f)
		{
			Time.timeScale = 0f;
		}
		else if(Time.timeScale == 0f)
		{
			Time.timeScale = 0.8f;
		}
	}

	public void Exit(){
		Application.Quit();
	}

    public void Objective() {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Chances", Chances);
        }
           
        SceneManager.LoadScene("Objectives");
    }
    public void Stats()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Chances", Chances);
        }
        SceneManager.LoadScene("Stats");
    }

    public void Store()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Chances", Chances);
        }
        SceneManager.LoadScene("Store");
    }
    public void IAP()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        if (PlayerPrefs.GetInt("HasPlayed", 0) == 0)
        {
            PlayerPrefs.SetInt("Chances", 3);
            PlayerPrefs.SetInt("HasPlayed", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Chances", Chances);
        }
        SceneManager.LoadScene("IAP");
    }
    public void GameExit()
    {

        // Sets gameexit, which lets Play open Levels even with zero lives; nothing in this script
        // clears it.
        PlayerPrefs.SetInt("gameexit", 1);
        SceneManager.LoadScene("MenuScene");
    }
    public void MainMenu()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        SceneManager.LoadScene("MenuScene");
    }

    private void OnDestroy()
    {
        // Saves the rounded timer whenever the menu unloads. This covers Play's Levels routes and
        // GameExit, which do not save it themselves.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
}
