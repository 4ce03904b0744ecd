/*
 * Handlers for the main-menu buttons. They switch between the main and credits panels, load scene
 * index 1 to play, or quit, and Start shows the main panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SC_MainMenu : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject CreditsMenu;

    void Start()
    {
      
        MainMenuButton();
    }
    
    public void PlayNowButton()
    {
        
        SceneManager.LoadScene(1);
        Time.timeScale = 1f;
    }

    public void CreditsButton()
    {
        // After either panel button, exactly one of the two panels is active.
        MainMenu.SetActive(false);
        CreditsMenu.SetActive(true);
    }

    public void MainMenuButton()
    {
        MainMenu.SetActive(true);
        CreditsMenu.SetActive(false);
    }

    public void QuitButton()
    {
        Application.Quit();
    }
}
