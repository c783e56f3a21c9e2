/*
 * Pause menu hidden at start: Escape shows it, resume hides it, and ExitGame loads "start".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    public GameObject menus;
    void Start()
    {
        menus.SetActive(false);
    }

    void Update()
    {
        // Escape only opens the menu; pressing it again leaves it open.
        if (Input.GetKeyDown("escape"))
        {
            menus.SetActive(true);
        }
    }

    public void ExitGame()
    {
        Application.LoadLevel("start");
    }
    public void resume()
    {
        menus.SetActive(false);
    }

}
