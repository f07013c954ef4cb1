/*
 * Toggles a pause panel and its button, freezing game time through Time.timeScale while paused;
 * Start unpauses, which also hides the next-level panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GamePause : MonoBehaviour {

    public GameObject pauseButton;
    public GameObject pausePanel;
    public GameObject NextLevelPanel;
    private int Score;

    void Start () {
        OnUnPause();
    }



    public void OnPause()
    {
        pausePanel.SetActive(true);
        pauseButton.SetActive(false);
        Time.timeScale = 0;

    }

    public void OnUnPause()
    {
        pausePanel.SetActive(false);
        pauseButton.SetActive(true);
        Time.timeScale = 1;
        NextLevelPanel.SetActive(false);
    }

    public void LoadLevels()
    {
        SceneManager.LoadScene("Levels");
        // Time.timeScale is global, so it is reset here to keep the loaded scene from staying
        // frozen after a pause.
        Time.timeScale = 1;
    }
}
