/*
 * A MonoBehaviour whose OnDrawGizmos callback has an empty body.
 */
using UnityEngine;

public class ObjDrawGizmo : MonoBehaviour
{
    void OnDrawGizmos()
    {
    }
}
