/*
 * Represents one build cell of the grid. Awake flattens the cell to Size, gives it
 * half-transparent white and hides its renderer. Start removes cells marked Disable. Clicking an
 * empty cell makes it the single selected cell in DataStorage: the previous selection is
 * unhighlighted and hidden first. ActivateCell keeps IsEmpty in step with the cell's active state
 * and moves the cell between layers 9 and 0.
 */
using UnityEngine;

public class TDCell : MonoBehaviour {
	
	private bool _isHighlighted = false;
	private bool _isEmpty = true;
	private float _size = 1f;
	private Vector2 _matrixPos = Vector2.zero;
	private Color _colorAlpha = new Color(255, 255, 255, 75);
	private bool _activateCell = true;
	
	public StateCell stateCell;
	public enum StateCell { Enable, Disable }
	private enum ColorState { Normal, Hover }
	
	#region PUBLIC METHODS
	public bool IsEmpty{
		get{ return _isEmpty; }
		set{ _isEmpty = value; }
	}
	
	public float Size{
		get{ return _size; }
		set{ _size = value; }
	}
	
	public Vector2 MatrixPos{
		get{ return _matrixPos; }
		// The name joins x and y with no separator, so (3,4) gives "cell_34".
		set{ _matrixPos = value; name = "cell_"+value.x+""+value.y; }
	}
	
	public Color ColorAlpha{
		get{ return _colorAlpha; }
		set{ _colorAlpha = value; renderer.material.color = value; }
	}
	
	public bool IsHighlighted{
		get{ return _isHighlighted; }
		set{ _isHighlighted = value; }
	}
	
	public bool ActivateCell{
		get{ return _activateCell; }
		// Turning a cell off also marks it as not empty, so OnMouseDown ignores it.
		set{ _activateCell = value; IsEmpty = value; if(value){ gameObject.layer = 9; }else{ gameObject.layer = 0; } }
	}
	#endregion PUBLIC METHODS
	
	#region PRIVATE CALLBACK METHODS
	void Awake() {
		transform.localScale = new Vector3(this.Size, 0.01f, this.Size);
		// Replaces the starting value of _colorAlpha with State(Normal), which is white at alpha
		// 0.5.
		ColorAlpha = State(ColorState.Normal);
		renderer.enabled = false;
	}
	
	void Start(){
		if(stateCell == StateCell.Disable){
			Destroy(gameObject);
		}
	}
	
	#region INPUT MOUSE EVENTS
	private void OnMouseDown() {
		// Only empty cells can be selected.
		if(!IsEmpty) return;
		// The previous selection is cleared first, so only one cell is highlighted at a time.
		if(DataStorage.Instance.SelectedCell != null){
			DataStorage.Instance.SelectedCell.IsHighlighted = false;
			DataStorage.Instance.SelectedCell.renderer.enabled = false;
		}
		IsHighlighted = true;
		renderer.enabled = true;
		DataStorage.Instance.SelectedCell = this;
		SoundStorage.Instance.PlayMobile("click_cell", gameObject, SoundStorage.SoundType.Effect, false);
	}
	#endregion INPUT MOUSE EVENTS
	
	private Color State(ColorState _colorState){
		if(_colorState == ColorState.Normal){
			return new Color(1f, 1f, 1f, 0.5f);
		}else{
			return new Color(1f, 1f, 1f, 1f);
		}
	}
	
	#region HELP METHODS
	/// <summary>
	/// Only in the editor, marks disabled cells with a red half-transparent square placed at an
	/// offset of 0.5 on x and z.
	/// </summary>
	private void OnDrawGizmos() {
		if(stateCell == StateCell.Disable){
			Gizmos.color = new Color( 1f, 0f, 0f, 0.5f );
			Gizmos.DrawCube(transform.position + new Vector3(0.5f, 0.001f, 0.5f), new Vector3(1f, 0f, 1f));
		}
	}
	#endregion HELP METHODS
	#endregion PRIVATE CALLBACK METHODS
}
