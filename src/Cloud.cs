/*
 * Sways the object's x position between -0.05 and 0.05 each frame, keeping y and z.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// --------------------------------
	void LateUpdate () 
	{
		transform.position = new Vector3(Mathf.Sin(Time.time) * 0.05f, transform.position.y, transform.position.z);
	}
}
