/*
 * Moves and zooms an orthographic camera. The mouse wheel shifts a zoom level clamped to -7..7.
 * While the pointer sits in a 20-pixel strip along any canvas edge, the camera slides over the XZ
 * plane toward that side. Start must run first, because it reads the canvas size, builds the edge
 * strips from it and reads the speeds from the settings storage.
 */
using UnityEngine;

public class CAMERA_WASD : MonoBehaviour
{
    private Vector3 nap1 = Vector3.zero;
    private float moveHorizontal;
    private float moveVertical;
    [SerializeField]
    private SettingsStorage save;
    private float speed;
    private float speed_zoom;
    /// <summary>
    /// Zoom level. The orthographic size is 20 minus this, so -7..7 gives sizes 27 down to 13. It
    /// starts fully zoomed out at 27.
    /// </summary>
    private float zoomBL = -7f;
    private int zoomBLMax = 7;
    private int zoomBLMin = -7;
    void Update()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll > 0f)
        {
            zoomBL += speed_zoom;
            if (zoomBL > zoomBLMax)
            {
                zoomBL = zoomBLMax;
            }
        }
        else if (scroll < 0f)
        {
            zoomBL -= speed_zoom;
            if (zoomBL < zoomBLMin)
            {
                zoomBL = zoomBLMin;
            }
        }
        // NoMenu is false exactly when the pointer is inside an edge strip, so this branch is the
        // edge-scroll case.
        if (!NoMenu())
        {

            // Normalised direction from the canvas centre to the pointer, with screen y becoming
            // world z. A pointer on the right edge at mid height moves along +x only.
            nap = (Input.mousePosition - (Vector3)CanvasV / 2f).normalized;
            nap1.x = nap.x;
            nap1.z = nap.y;

        }
        else
        {
            nap1.x = 0f;
            nap1.z = 0f;
        }
        Camera.orthographicSize = 20 - zoomBL;
        // nap1.y stays 0, so the camera keeps its height.
        transform.position += nap1 * Time.deltaTime * speed;  //камера

    }
    [SerializeField]
    private RectTransform Canvas;
    private Vector2 CanvasV;
    private Vector2 nap;
    [SerializeField]
    private Camera Camera;
    private void Start()
    {

        CanvasV = Canvas.sizeDelta;
        // Four min/max corner pairs, each 20 wide: the left, bottom, top and right strips.
        forbidden_mouse_area = new Vector2[,] { { new Vector2(0, 0), new Vector2(20, CanvasV.y) }, { new Vector2(0, 0), new Vector2(CanvasV.x, 20) }, { new Vector2(20, CanvasV.y - 20), new Vector2(CanvasV.x, CanvasV.y) }, { new Vector2(CanvasV.x - 20, 20), new Vector2(CanvasV.x, CanvasV.y) } };

        speed = save.Get_satings().speed_move * 50;
        speed_zoom = save.Get_satings().speed_zoom;
    }

    private Vector2[,] forbidden_mouse_area;
    private bool NoMenu()
    {
        Vector2 mouse = Input.mousePosition;
        // Length counts all 8 corners, so halving it gives the 4 rectangles.
        for (int i = 0; i < forbidden_mouse_area.Length/2; i++)
        {
            if (forbidden_mouse_area[i, 0].x <= mouse.x && mouse.x <= forbidden_mouse_area[i, 1].x && forbidden_mouse_area[i, 0].y <= mouse.y && mouse.y <= forbidden_mouse_area[i, 1].y)
            {
                return false;
            }
        }
        return true;
    }
}
