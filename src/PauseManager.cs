/*
 * Toggles a pause panel on the pause input: opening it stops time and frees the cursor, and
 * closing it undoes both. Restart and Quit set the time scale back before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    [SerializeField]
    private GameObject pausePanel;
    public InputHandler input;

    void Start()
    {
        pausePanel.SetActive(false);
    }

    void Update()
    {
        if (input.GetPauseInput())
        {
            // The panel's active state is the pause state; no separate flag is kept.
            if (pausePanel.activeSelf)
            {
                pausePanel.SetActive(false);
                Cursor.lockState = CursorLockMode.Locked;
                Time.timeScale = 1;
            }
            else
            {
                pausePanel.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
                Time.timeScale = 0;
            }
        }
    }

    public void Restart()
    {
        // Time scale is static and stays as it is across the load, so it is set back to 1 first.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Resume()
    {
        // The button path back to play: sets time running again, hides the panel and locks the
        // cursor, as the key does.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void Quit()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
