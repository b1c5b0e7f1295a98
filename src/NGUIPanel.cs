/*
 * Marks the object's position in the Scene view with a tiny red wire sphere.
 */
using UnityEngine;

public class NGUIPanel : MonoBehaviour
{
    void OnDrawGizmos() 
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
