/*
 * Loads the scene named "start" when its Exit method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButton : MonoBehaviour
{
    public void Exit()
    {
        Application.LoadLevel("start");
    }
}
