/*
 * Switches the gameplay UI between the HUD, pause, lose and victory panels, with one panel visible
 * at a time. It freezes or restores Time.timeScale and the music to match, and isPause records
 * whether play is halted. Update toggles Pause and Resume on Escape unless an end panel is
 * showing, and the scene methods reload the active scene or load build index 0 or 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayCanvasManager : MonoBehaviour
{
    public GameObject hudPanel;
    public GameObject losePanel;
    public GameObject pausePanel;
    public GameObject victoryPanel;
    public bool isPause;
    public AudioSource musicSFX;

    // Start is called before the first frame update
    void Start()
    {
        GameStart();
    }

    private void Update()
    {        
        // Checking the end panels stops Escape from resuming play after a loss or win, since
        // OnLose and Win also set isPause to true.
        if (Input.GetKeyDown(KeyCode.Escape) && !losePanel.activeSelf && !victoryPanel.activeSelf)
        {
            if (isPause)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void GameStart()
    {
        hudPanel.SetActive(true);
        losePanel.SetActive(false);
        pausePanel.SetActive(false);
        victoryPanel.SetActive(false);
        // Time.timeScale is static and persists across scene loads, so it is reset here in case a
        // pause or end state left it at 0.
        Time.timeScale = 1;
    }

    public void OnLose()
    {
        hudPanel.SetActive(false);
        losePanel.SetActive(true);
        pausePanel.SetActive(false);
        victoryPanel.SetActive(false);
        Time.timeScale = 0;
        musicSFX.Pause();
        isPause = true;
    }

    public void Pause()
    {
        hudPanel.SetActive(false);
        losePanel.SetActive(false);
        pausePanel.SetActive(true);
        victoryPanel.SetActive(false);
        Time.timeScale = 0;
        musicSFX.Pause();
        isPause = true;
    }

    public void Resume()
    {
        hudPanel.SetActive(true);
        losePanel.SetActive(false);
        pausePanel.SetActive(false);
        victoryPanel.SetActive(false);
        Time.timeScale = 1;
        musicSFX.UnPause();
        isPause = false;
    }

    public void Win() 
    {
        hudPanel.SetActive(false);
        losePanel.SetActive(false);
        pausePanel.SetActive(false);
        victoryPanel.SetActive(true);
        Time.timeScale = 0;
        musicSFX.Pause();
        isPause = true;
    }

    public void TryAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void StartLevel1()
    {
        SceneManager.LoadScene(2);
    }
}
