/*
 * Moves this UI element vertically to line up with the button that read_button last reported,
 * keeping its own horizontal position.
 */
using UnityEngine;

public class indicator : MonoBehaviour
{
    [SerializeField] private read_button read_button;
    RectTransform myRectTransform;


    void Start()
    {
        myRectTransform = gameObject.GetComponent<RectTransform>();
        // The callback runs on read_button's Update after each Set_button call.
        read_button.add_delegat(update_position);
    }


    void update_position(GameObject Button)
    {
        float x = myRectTransform.anchoredPosition.x;
        float y = Button.GetComponent<RectTransform>().anchoredPosition.y;

        myRectTransform.anchoredPosition = new Vector2(x,y);
    }
}
