using UnityEngine;

/// <summary>
/// Platform.
/// I.e. battle plateau.
/// Creates grid of cells on which defenders can build towers.
/// </summary>
public class Platform : MonoBehaviour
{
	/// <summary>
	/// Cell prefab reference.
	/// </summary>
	public TDCell cellPrefab;
	
	/// <summary>
	/// Rows.
	/// </summary>
	public int rows = 2;
	
	/// <summary>
	/// Columns.
	/// </summary>
	public int columns = 2;

	public void Build()
	{
		// Add new cells
		for (int c = 0; c < columns; c++)
		{
			// Rows
			for (int r = 0; r < rows; r++)
			{
				// New cell vector :  "c" is column and "r" is row
				NewCell(new Vector2(c, r));
			}
		}
	}
	
	private void NewCell(Vector2 _pos)
	{
		// Instantiate in world
		var go = Instantiate(cellPrefab, Vector3.zero, Quaternion.identity) as TDCell;
		// Reference cell parent
		go.transform.parent = transform;
		// Configure cell
		go.transform.position = new Vector3(_pos.x * go.Size, 0, _pos.y * go.Size);
		// The grid index is kept on the cell apart from its world position.
		go.MatrixPos = _pos;
	}
}
