/*
 * Keeps a running count of colliding objects whose pathunit has teme.type 1. The count rises on
 * contact, falls on separation and is printed each time.
 */
using UnityEngine;

public class construction_area : MonoBehaviour
{
    private int trye;
    private void OnCollisionEnter(Collision collision)
    {
        // Objects without a pathunit, such as the ground, are not counted.
        pathunit unit = collision.collider.GetComponent<pathunit>();
        if (unit != null && unit.teme.type==1)
            trye++;
        print(trye);
    }

    private void OnCollisionExit(Collision collision)
    {
        pathunit unit = collision.collider.GetComponent<pathunit>();
        if (unit != null && unit.teme.type == 1)
            trye--;
        print(trye);
    }
}
