/*
 * Applies the saved resolution and fullscreen mode and confines the cursor to the window.
 */
using UnityEngine;

public class lood_screen : MonoBehaviour
{
    [SerializeField] private SettingsStorage save;
    protected satings satings;
    private void Start()
    {
        satings = save.Get_satings();
    }

    public void ApplyResolution()
    {
        // Width and height must be integer strings, otherwise int.Parse throws.
        Screen.SetResolution(int.Parse(satings.horizontal), int.Parse( satings.vertical),satings.full_screen);
        Cursor.lockState = CursorLockMode.Confined;
    }
}
