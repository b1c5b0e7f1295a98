/*
 * Destroys its own GameObject on Awake, so the object is removed at once.
 */
using UnityEngine;

public class TDRange : MonoBehaviour {
	
	public void Awake() {
		Destroy(gameObject);
	}
}
