/*
 * Orbits the camera around a target, found by the "Origin" tag if none is set. Right-drag turns
 * the camera, pitch is held between 40 and 80 degrees, and the scroll wheel zooms between 10 and
 * 15 units. Start seeds the x and y angles, and LateUpdate rebuilds rotation and position from x,
 * y and distance every frame while Enabled.
 */
using UnityEngine;

public class TDCameraPC : TDCamera {
    public Transform target;

    private float x, y;
    private float distance = 15.0f;
    private float xSpeed = 25.0f;
    private float ySpeed = 120.0f;

    private float yMinLimit = 40f;
    private float yMaxLimit = 80f;

    private float distanceMin = 10.0f;
    private float distanceMax = 15.0f;

    private float MouseWheelSensitivity = 5.0F;
    void Awake()
    {
        _type = CameraType.Desktop;
    }

    // Use this for initialization
	void Start () {
        if (target == null)
            target = GameObject.FindWithTag("Origin").transform;

        transform.position = target.TransformPoint(0, 0, -4) + new Vector3(0f, 3f, 0f);
        transform.LookAt(target);

        // A fixed 40-degree pitch and zero yaw replace the LookAt rotation, and x and y start from
        // these angles.
        transform.eulerAngles = new Vector3(40, 0f, 0f);
        x = transform.eulerAngles.y;
        y = transform.eulerAngles.x;

    }

    void LateUpdate() 
    {
        if (!Enabled)
            return;

        if (target && Input.GetMouseButton(1))
        {
            // Yaw speed grows with distance: Mouse X of 1 at distance 15 gives 1*25*15*0.02 = 7.5
            // degrees, while pitch gets 1*120*0.02 = 2.4 degrees.
            x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            y = ClampAngle(y, yMinLimit, yMaxLimit);
        }

        // Scrolling up shrinks distance: 15 - 0.1*5 = 14.5.
        distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity, distanceMin, distanceMax);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

        transform.rotation = rotation;
        transform.position = position;
    }

    /// <summary>
    /// Wraps by at most one 360-degree step before clamping, so 400 becomes 40 and then stays at
    /// 40.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    void OnDrawGizmos() 
    {
        if (target == null)
        {
            if (GameObject.FindWithTag("Origin") == null)
                return;

            target = GameObject.FindWithTag("Origin").transform;
        }

        Gizmos.color = Color.green;
        Gizmos.DrawLine(target.position, transform.position);
    }
}
