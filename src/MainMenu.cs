/*
 * Starts with only the main menu shown; its buttons load the LevelBoss scene or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject settingsMenu;
    public GameObject mainMenu;

    public void Start()
    {
        settingsMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
    
    public void PlayGame()
    {
        SceneManager.LoadScene("LevelBoss");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
     
}
