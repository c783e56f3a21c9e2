/*
 * Base menu entry with an icon, a flag that imagsap sets, and a serialized name; the base
 * GetGroups returns no groups.
 */
using System.Collections.Generic;
using UnityEngine;

public class imagpass : MonoBehaviour
{
    public Texture2D imag;
    public bool perexod;


    [SerializeField] private string name;

    public virtual List<List<imagpass>> GetGroups()
    {
        return new List<List<imagpass>>();
    }

    public string get_name()
    {
        return name;
    }

    public void do_nawok(GameObject objet, string SOOB)
    {
        // objet must carry a pathunit component whose Brain is assigned.
        objet.GetComponent<pathunit>().Brain.nawk_onmenu(SOOB);
    }
}
