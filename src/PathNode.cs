/*
 * Marks one point of an enemy path and is hidden and non-colliding at runtime; in the editor it
 * pins itself to height 0.1 and draws a black line to its next node.
 */
using UnityEngine;

/// <summary>
/// TD path node.
/// </summary>
public class PathNode : MonoBehaviour
{
	/// <summary>
	/// Node types enumeration
	/// </summary>
	public enum NodeType : int
	{
		Start,
		Middle,
		End,
	}
	
	public PathNode nextNode;
	
	public NodeType type;
	
	private void Awake()
	{
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	private void OnDrawGizmos()
	{
		transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
		if(type == NodeType.End) return;
		
		Gizmos.color = Color.black;
		Gizmos.DrawLine(transform.position, nextNode.transform.position);
	}
}
