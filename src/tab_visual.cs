/*
 * Tab switcher driven by read_button callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tab_visual : MonoBehaviour
{
    [SerializeField]private read_button read_Button;
    [SerializeField] private List<GameObject> tabs = new List<GameObject>();

    void Start()
    {
        read_Button.add_delegat(tab_vis);
    }

    public void tab_vis(GameObject tab_drow)
    {
        print(5);
        foreach (GameObject g in tabs)
        {
            // Tabs are matched by name, so a pressed button must share its tab's name; if nothing
            // matches, every tab is hidden.
            g.SetActive(g.name == tab_drow.name);
        }


    }
}
