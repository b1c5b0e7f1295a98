/*
 * Scales the object each LateUpdate in proportion to its distance from the camera's plane, so its
 * size on screen stays steady, and turns it to face the camera; Building-tagged objects scale
 * twice as much.
 */
using UnityEngine;

public class ScaleRelativeToCamera : MonoBehaviour
{
	private float objectScale;

	Camera cam;
	
	Vector3 initialScale;
	
	void Start()
	{
		if(tag=="Building")
			objectScale = 0.1f;
		else
			objectScale = 0.05f;
		
		initialScale = transform.localScale;
		if(cam == null)
		{
			cam = Camera.main;
		}
	}
	
	void LateUpdate()
	{		
		Plane newPlane = new Plane(cam.transform.forward, cam.transform.position);
		float dist = newPlane.GetDistanceToPoint(transform.position);
		transform.localScale = initialScale * dist*objectScale;
		transform.LookAt(transform.position + cam.transform.rotation * Vector3.back,cam.transform.rotation * Vector3.up);
	}
}
