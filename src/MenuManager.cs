/*
 * Main menu controller in which each Show method activates exactly one of the three panels and
 * hides the other two. Start opens the main panel, and the level buttons load scenes by build
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject creditsPanel;
    public GameObject selectLvlPanel;

    private void Start()
    {
        ShowMain();
    }

    public void StartLevelSample()
    {
        // This loads build index 1 and StartLevel1 loads index 2, so the build settings order
        // decides which scene each button opens.
        SceneManager.LoadScene(1);
    }

    public void StartLevel1()
    {
        SceneManager.LoadScene(2);
    }   

    public void CloseGame()
    {
        Application.Quit();
    }

    public void ShowCredits()
    {
        mainPanel.SetActive(false);
        creditsPanel.SetActive(true);
        selectLvlPanel.SetActive(false);
    }

    public void ShowMain()
    {
        mainPanel.SetActive(true);
        creditsPanel.SetActive(false);
        selectLvlPanel.SetActive(false);
    }

    public void ShowLevelSelect()
    {
        mainPanel.SetActive(false);
        creditsPanel.SetActive(false);
        selectLvlPanel.SetActive(true);
    }
}
