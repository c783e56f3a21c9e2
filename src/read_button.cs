/*
 * Keeps a list of callbacks and, on the next Update after Set_button records a pressed object,
 * calls each of them once with that object.
 */
using System.Collections.Generic;
using UnityEngine;

public class read_button : MonoBehaviour
{
    List<set_value> sat_values = new List<set_value>();
    bool is_set = false; // при тру - будет вызван делегат из sat_values
    GameObject last_pressed = null;

    void Update()
    {
        if (is_set == true)
        {
            // Several presses before one Update lead to a single round of calls, made with the
            // last object pressed.
            foreach(set_value delegat in sat_values)
            {
                delegat(last_pressed);
            }
            is_set = false;
        }
    }

    public delegate void set_value(GameObject last_pressed);

    public void Set_button(GameObject you)
    {
        last_pressed = you;
        is_set = true;
    }

    public void add_delegat(set_value t)
    {
        sat_values.Add(t);
    }
}
