/*
 * Each frame sets pole's anchorMax from valu times 0.02 of raz's width, and from half raz's
 * height.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public float valu;
    [SerializeField]
    RectTransform raz;
    [SerializeField]
    RectTransform pole;

    // Update is called once per frame
    void Update()
    {
        pole.anchorMax = new Vector2(valu * raz.sizeDelta.x * 0.02f,  raz.sizeDelta.y / 2);
    }
}
