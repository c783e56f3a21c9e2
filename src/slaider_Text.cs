/*
 * Rewrites this object's Text with the slider's value every frame, using the default number
 * formatting.
 */
using UnityEngine;
using UnityEngine.UI;

public class slaider_Text : MonoBehaviour
{
    Text text;

    [SerializeField] Slider Slider;

    private void Start()
    {
        text = GetComponent<Text>();
    }

    private void Update()
    {
        text.text = Slider.value.ToString();
    }
}
