/*
 * Settings screen that binds UI fields to the shared satings object. Start takes that object from
 * SettingsStorage and fills the fields. Save_satings copies the fields back, writes the object to
 * disk through SettingsStorage, and applies the resolution through a lood_screen on this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class satings_save : MonoBehaviour
{
    [SerializeField] private SettingsStorage save;
    /// <summary>
    /// Start replaces this with the object SettingsStorage holds, so changes made here are the
    /// values that SettingsStorage saves.
    /// </summary>
    [SerializeField] private satings satings;

    [SerializeField] private InputField horizontal;
    [SerializeField] private InputField vertical;
    [SerializeField] private Slider speed_move;
    [SerializeField] private Slider speed_zoom;
    [SerializeField] private Toggle full_screen;

    public void Save_satings()
    {
        // Width and height are kept only when both are whole numbers, as lood_screen parses them.
        if (int.TryParse(horizontal.text, out _) && int.TryParse(vertical.text, out _))
        {
            satings.horizontal = horizontal.text;
            satings.vertical = vertical.text;
        }
        satings.speed_move = speed_move.value;
        satings.speed_zoom = speed_zoom.value;
        satings.full_screen = full_screen.isOn;

        save.Save_satings();
        // lood_screen took the same object in its Start, so it applies the values just set.
        GetComponent<lood_screen>().ApplyResolution();
    }

    public void lood_Save()
    {
        horizontal.text = satings.horizontal;
        vertical.text = satings.vertical;
        speed_move.value = satings.speed_move;
        speed_zoom.value = satings.speed_zoom;
        full_screen.isOn = satings.full_screen;
    }

    // Start is called before the first frame update
    void Start()
    {
        satings = save.Get_satings();
        lood_Save();

    }
}
