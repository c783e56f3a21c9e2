/*
 * Component exposing a create method that takes one integer argument.
 */
using UnityEngine;

public class unitcriate : MonoBehaviour
{
    public void create(int teem)
    {

    }
}
