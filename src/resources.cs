/*
 * Stores resource amounts by name, starting with three materials at zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class resources : MonoBehaviour
{
    [SerializeField]
    Dictionary<string, int> material = new Dictionary<string, int>
    {
        { "material1", 0 },
        { "material2", 0 },
        { "material3", 0 }
    };
    public int get_Material_name(string id)
    {
        // An unknown id throws KeyNotFoundException.
        return material[id];
    }
    public Dictionary<string, int> get_Material()
    {
        // Returns the live dictionary, not a copy, so callers that need to spot changes must
        // snapshot it.
        return material;
    }
    public void add_Materials(Dictionary<string, int> material)
    {
        // Adds each amount to an existing entry or creates a new one; negative amounts subtract.
        foreach (var item in material)
        {
            if (this.material.ContainsKey(item.Key))
            {
                this.material[item.Key] += item.Value;
            }
            else
            this.material.Add(item.Key, item.Value);
        }
    }
}
