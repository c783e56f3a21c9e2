/*
 * Serializable settings record that is converted to and from JSON with Unity's JsonUtility.
 */
using UnityEngine;

[System.Serializable]
public class satings 
{
    public string horizontal = "1920";
    public string vertical = "1080";

    public bool full_screen = true;

    public float speed_move = 1;
    public float speed_zoom = 1;


public string tojson()
    {
        return JsonUtility.ToJson(this);
    }
    
    public satings fromjson(string s)
    {
        // Returns a new object and leaves this one unchanged.
        return JsonUtility.FromJson<satings>(s);
    }

}
