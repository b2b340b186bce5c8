/*
 * Handles level UI and flow. Escape toggles pause, with the static `isGamePaused` readable from
 * other scripts. There are buttons for returning to the main menu and restarting the current
 * level, a controls panel that swaps with the menu buttons, and pistol and mini icons that Jhony
 * switches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level1Manager : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject deadSign;
    public GameObject pistolImage;
    public GameObject miniImage;
    public GameObject[] buttons;
    public GameObject controls;

    public static bool isGamePaused;

    private void Start()
    {
        pausePanel.SetActive(false);
        isGamePaused = false;
    }
    private void Update()
    {
        PauseResume();
    }

    public void BackToMainMenu()
    {
        // Time scale is global and survives scene loads, so it is reset to 1 before leaving a
        // paused or game-over state.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void Restart()
    {
        Time.timeScale = 1;
        // Restart reloads BossFight when that is the active scene. Every other scene restarts
        // Level1.
        if (SceneManager.GetActiveScene().name == "BossFight")
        {
            SceneManager.LoadScene("BossFight");
        }
        else
        {
            SceneManager.LoadScene("Level1");
        }
        
    }

    public void PauseResume()
    {
        // Pausing sets the time scale to 0, which halts Update-driven movement that uses
        // deltaTime, physics and WaitForSeconds.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isGamePaused)
            {
                Time.timeScale = 0;
                isGamePaused = true;
                pausePanel.SetActive(true);

            }
            else
            {
                Time.timeScale = 1;
                isGamePaused = false;
                pausePanel.SetActive(false);
            }
        }
    }

    public void ShowControls()
    {
        // Expects at least four entries: 0 to 2 are the menu buttons, hidden here, and 3 is the
        // back button, shown with the controls.
        for (int i = 0; i < 3; i++)
        {
            buttons[i].SetActive(false);
        }
        buttons[3].SetActive(true);
        controls.SetActive(true);
    }

    public void HideControls()
    {
        buttons[3].SetActive(false);
        controls.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            buttons[i].SetActive(true);
        }
    }

    /// <summary>
    /// Names other than Pistol and Mini leave both icons as they are.
    /// </summary>
    public void SwitchWeapon(string weapon)
    {
        if (weapon == "Pistol")
        {
            pistolImage.SetActive(true);
            miniImage.SetActive(false);
        }

        if (weapon == "Mini")
        {
            miniImage.SetActive(true);
            pistolImage.SetActive(false);
        }
    }
}
