using UnityEngine;

/// <summary>
/// TD path.
/// </summary>
public class TDPath : MonoBehaviour
{
	public PathNode[] nodes;
	
	private void Awake()
	{
		// Initialize array
		nodes = new PathNode[transform.childCount];
		
		// Configure nodes
		for (int i = 0; i < transform.childCount; i++)
		{
			// Store node reference
			nodes[i] = transform.FindChild("node_" + i).GetComponent<PathNode>();
			
			// Is current node start node?
			if (i == 0) 
			{
				// Position at 0 y and fixed z
                nodes[i].transform.position = new Vector3(nodes[i].transform.position.x, 0, 31.5f);
				
				// Set value
				nodes[i].type = PathNode.NodeType.Start;
			}
			// Is current node end node?
			else if (i == transform.childCount - 1)
			{
				// Set value
				nodes[i].type = PathNode.NodeType.End;
			}
			else 
			{
				// Set value
				nodes[i].type = PathNode.NodeType.Middle;
			}
			
			// Set next point reference and look at other point
			if (i < transform.childCount - 1)
			{
				// Find next point in chain
				PathNode other = transform.FindChild("node_" + (i+1)).GetComponent<PathNode>();
				
				// Look at next point
				nodes[i].transform.LookAt(other.transform);
				
				// Set next node path info
				nodes[i].nextNode = other;	
			}
		}	
	}
	
	private void OnDrawGizmosSelected()
	{
		// Rebuilds the chain in the editor while selected, so renamed or moved nodes update right
		// away.
		Awake();
	}
}
