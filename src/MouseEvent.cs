/*
 * When this object's collider is clicked, spawns ballPrefab one unit above it and pushes it
 * forward with an impulse of 5.
 */
using UnityEngine;

public class MouseEvent : MonoBehaviour
{
	public Transform ballPrefab;

	private Transform ball;

	// Use this for initialization
	void Start () {
	}

	void OnMouseDown()
	{
        ball = Instantiate(ballPrefab, transform.position + new Vector3(0, 1.0f, 0), transform.rotation) as Transform;
        ball.rigidbody.AddForce(transform.forward*5f, ForceMode.Impulse);
	}
}
