/*
 * Menu entry that opens a submenu: Awake sets the inherited perexod flag, and GetGroups returns
 * its three serialized lists as three groups.
 */
using System.Collections.Generic;
using UnityEngine;

public class imagsap : imagpass
{
    [SerializeField] protected List<imagpass> Group1;
    [SerializeField] protected List<imagpass> Group2;
    [SerializeField] protected List<imagpass> Group3;
    // Sets the field that Unit_Controll reads through imagpass, so an imagsap always opens a submenu.
    void Awake()
    {
        perexod = true;
    }


    public override List<List<imagpass>> GetGroups()
    {
        // Each group is copied into a new list, so callers can change the returned lists without
        // altering Group1 to Group3.
        List<List<imagpass>> groups = new List<List<imagpass>>();
        List<imagpass> list = new List<imagpass>();

        for (int i = 0; i < Group1.Count; i++)
        {
            list.Add(Group1[i]);
        }
        groups.Add(list);
        list = new List<imagpass>();
        for (int i = 0; i < Group2.Count; i++)
        {
            list.Add(Group2[i]);
        }
        groups.Add(list);
        list = new List<imagpass>();
        for (int i = 0; i < Group3.Count; i++)
        {
            list.Add(Group3[i]);
        }
        // The result always has three groups in the order Group1, Group2, Group3, even when some
        // of them are empty.
        groups.Add(list);
        return groups;
    }

}
