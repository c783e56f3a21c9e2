using UnityEngine;

/// <summary>
/// Holds references to a unit's health, behaviour, grouped command images and team data.
/// </summary>
public class pathunit : MonoBehaviour
{
    public Health HitPoints;
    public UnitBehaviour Brain;
    public imagsap imagsap;
    public TeamInfo teme;

    /// <summary>
    /// Takes the unit out of the player's lists, as Unit_Controll.RemoveUnit does, and destroys it.
    /// </summary>
    public void Kill()
    {
        GameObject.Find("player").GetComponent<Unit_Controll>().RemoveUnit(gameObject);
        Destroy(gameObject);
    }
}
