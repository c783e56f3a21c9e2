using UnityEngine;

/// <summary>
/// Plain order record: type 1 is a move to a point, 2 follows an object and 3 builds at a placed
/// site. Each setter overwrites the type, and only that type's field is meaningful.
/// </summary>
public class request 
{
    GameObject Object;
    Vector3 direction;
    int type_request;

    public void set_build(GameObject Object) {
        this.Object = Object;
        type_request = 3;
    }
    public void set_go(GameObject Object)
    {
        this.Object = Object;
        type_request = 2;
    }
    public void set_go(Vector3 direction)
    {
        this.direction = direction;
        type_request = 1;
    }
    public int get_type_request()
    {
        return type_request;
    }
    public GameObject get_Object() {
        return Object;
    }
    public Vector3 get_Vector()
    {
        return direction;
    }
}
