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

    public void Kill()
    {
    }
}
