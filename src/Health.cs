using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    int _HP=10;
    private void Damage(int HPs) {
        _HP -= HPs;
        // HP at 0 or below kills the unit.
        if (_HP < 1) {
            GetComponent<pathunit>().Kill();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
