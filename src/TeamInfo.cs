/*
 * Holds two integer fields, comand and type, which both start at 1.
 */
using UnityEngine;

public class TeamInfo : MonoBehaviour
{

    public int comand =1;
    public int type = 1;
}
