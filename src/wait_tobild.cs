/*
 * Build timer: once suter is set, done grows by 0.2 per physics step, so the default 1000 takes
 * 5000 steps.
 */
using UnityEngine;

public class wait_tobild : MonoBehaviour
{
    [SerializeField]
    private int donemax=1000;
    float done = 0;
    public bool suter = false;
    private void FixedUpdate()
    {
        if(suter)
        done+=0.2f;
    }
    public bool isdone() {
        return done >= donemax;
    }
}
