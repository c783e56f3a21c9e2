using UnityEngine;

/// <summary>
/// Building unit with empty Start and Update, which take the place of the base methods.
/// </summary>
public class iqbuilding : UnitBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
