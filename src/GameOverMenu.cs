/*
 * Menu button handlers that quit or load the Level scene; RestartLevel also sets time scale back
 * to normal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene("Level");
        Time.timeScale = 1f;
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Level");
    }
}
