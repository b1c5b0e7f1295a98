using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    //The idea is to orientate the game object in the Z axis to face the main camera
    void Update()
    {
        // Needs a camera tagged MainCamera, since Camera.main is otherwise null. Re-aimed every
        // frame.
        transform.LookAt(Camera.main.transform);
    }
}
