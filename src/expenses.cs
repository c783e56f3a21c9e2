/*
 * Holds a material table; destroi.destroiALL calls refund with 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class expenses : MonoBehaviour
{
    Dictionary<string,int> material;
    public void refund(float a)
    {
        if (a <= 1) {

        }
    }
}
