/*
 * Shows each resource as a "name: amount" line in a panel. Each frame it reads the live material
 * table and redraws only when keys or amounts differ from the snapshot taken at the last redraw. A
 * redraw rewrites the lines and resizes the panel. The template text object serves as the first
 * line and is cloned for further ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class material_drow : MonoBehaviour
{
    [SerializeField]
    private GameObject text;
    [SerializeField]
    resources resources;

    RectTransform RectTransform2;
    float sizey;

    RectTransform size;
    List<Text> texts=new List<Text>();
    // Start is called before the first frame update
    void Start()
    {
        texts.Add(text.GetComponent<Text>());
        RectTransform2 = text.GetComponent<RectTransform>();
        sizey = RectTransform2.sizeDelta.y;
        size = GetComponent<RectTransform>();
    }
    Dictionary<string, int> gr_Material;
    Dictionary<string, int> Material;
    // Update is called once per frame
    void Update()
    {
        Material = resources.get_Material();
        // Compared by value with a copy taken at the last redraw, since resources hands out its live
        // dictionary.
        if (gr_Material == null || !gr_Material.SequenceEqual(Material))
        {
            Update_element(Material);
            Update_size();
            gr_Material = new Dictionary<string, int>(Material);
        }
    }
    /// <summary>
    /// Height is one line per entry plus 10, and the panel is moved down by half of it. For
    /// example, 3 lines of 30 give height 100 at y -50.
    /// </summary>
    void Update_size() {
        float height = sizey * texts.Count + 10;
        this.size.sizeDelta = new Vector2(this.size.sizeDelta.x, height);
        this.size.anchoredPosition = new Vector2(this.size.anchoredPosition.x, -height / 2f);
    }
    void Update_element(Dictionary<string, int> Dicthionary)
    {
        int i = 0;
        foreach (var item in Dicthionary)
        {
            // Existing lines are reused, and extra ones are cloned one line height lower each.
            // Lines beyond the table's size stay as they are.
            if (texts.Count> i)
            {
                texts[i].text = item.Key+": " + item.Value;
            }
            else
            {
                GameObject line = Instantiate(text);
                line.transform.SetParent(gameObject.transform);
                line.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -sizey * i) + RectTransform2.anchoredPosition;
                texts.Add(line.GetComponent<Text>());
                texts[i].text = item.Key + ": " + item.Value;
            }
            i++;
        }
    }
}
