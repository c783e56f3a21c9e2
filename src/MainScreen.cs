/*
 * Main menu handlers load the "Game" or "satings" scene by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScreen : MonoBehaviour
{
    public void Game()
    {
        Application.LoadLevel("Game");
    }

    public void satings()
    {
        Application.LoadLevel("satings");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
