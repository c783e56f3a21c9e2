/*
 * Teardown helper. destroit destroys every listed object and then this component, leaving the
 * GameObject. destroiALL refunds through expenses, if present, and destroys the whole GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class destroi : MonoBehaviour
{
    [SerializeField]
    List<Object> des;

    public void destroit()
    {
        while (0 < des.Count)
        {
            Destroy(des[0]);
            des.Remove(des[0]);
        }

        Destroy(this);
    }
    public void destroiALL()
    {
        expenses expenses = GetComponent<expenses>();
        if (expenses != null)
        {
            expenses.refund(1);
        }
        Destroy(gameObject);
    }
}
