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
		var cell = Instantiate(cellPrefab, Vector3.zero, Quaternion.identity) as TDCell;
		// Reference cell parent
		cell.transform.parent = transform;
		// Configure cell
		cell.transform.position = new Vector3(_pos.x * cell.Size, 0, _pos.y * cell.Size);
		// The grid index is kept on the cell apart from its world position.
		cell.MatrixPos = _pos;
	}
}
