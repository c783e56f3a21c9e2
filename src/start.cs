/*
 * Applies the stored resolution once, through a lood_screen on this object.
 */
using UnityEngine;

public class start : MonoBehaviour
{
    void Start()
    {
        GetComponent<lood_screen>().ApplyResolution();
    }
}
