/*
 * Owns a 206×206 minimap texture shown on a RawImage. Start clears it to transparent, and other
 * code draws with FillMap, DrawLine and DrawRect. FixedUpdate uploads the pixels on every physics
 * step, so drawings appear only after the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMap_controler : MonoBehaviour
{
    private int h = 206; // число строк пикселей
    private int w = 206; // число столбцов
    private int n = 1000; // для пересчета

    public Camera Camera;
    public RawImage mapImage;
    Texture2D u;

    void Start()
    {
        u = new Texture2D(h, w); // создаём текстуру
        mapImage.texture = u; // показываем её на картинке
        u.wrapMode = TextureWrapMode.Clamp; // можно: Repeat, Clamp, Mirror

        for (int i = 0; i < h; i++)
        {
            for (int j = 0; j < w; j++)
            {
                u.SetPixel(i, j, Color.clear);
            }
        }
        u.Apply();
    }

    void FixedUpdate()
    {
        u.Apply();
    }

    public Vector2 WorldToMap(Vector3 poz)
    {
        // Maps world x and z from -500..500 onto 0..206 and ignores height. For example, x 0 lands
        // on pixel 103.
        return (new Vector2(poz.x, poz.z) + new Vector2(n / 2, n / 2)) * (h / (float)n);
    }
    public void DrawLine(Vector2 start, Vector2 finih, Color Color)
    {
        Vector2 segment = finih - start;
        Vector2 normales = segment.normalized;
        // normales has length 1, so d is the segment length. For equal endpoints d is zero over
        // zero and nothing is drawn.
        float d = segment.magnitude / normales.magnitude;
        // Half-pixel steps keep the line free of gaps.
        for (float i = 0; i < d; i += 0.5f)
        {
            u.SetPixel(Mathf.FloorToInt(normales.x * i + start.x), Mathf.FloorToInt(normales.y * i + start.y), Color);
        }
    }
    public void FillMap(Color Color)
    {
        for (int i = 0; i < h; i++)
        {
            for (int j = 0; j < w; j++)
            {
                u.SetPixel(i, j, Color);
            }
        }
    }
    public void DrawRect(Vector2 xy, Vector2 wh, Color Color)
    {
        // Size is in pixels from xy; a fractional size rounds up in the loop count.
        for (int i = 0; i < wh.x; i++)
        {
            for (int j = 0; j < wh.y; j++)
            {
                u.SetPixel(Mathf.FloorToInt(i + xy.x), Mathf.FloorToInt(j + xy.y), Color);
            }
        }
    }
}
