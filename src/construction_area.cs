using UnityEngine;

public class construction_area : MonoBehaviour
{
    private int trye;
    private void OnCollisionEnter(Collision collision)
    {
        // Throws if the colliding object has no pathunit.
        if (collision.collider.GetComponent<pathunit>().teme.type==1)
            trye++;
        print(trye);
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.collider.GetComponent<pathunit>().teme.type == 1)
            trye--;
        print(trye);
    }
}
