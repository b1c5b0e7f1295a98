/*
 * Sizes and places a UI element on the current screen from a design resolution. Awake derives a
 * scale from the screen-to-design ratio chosen by constrain and enlarges it by offsetScale
 * percent. It converts itemWidth and itemHeight to on-screen pixels, snaps the element to one of
 * nine anchor points and shifts it by offsetPossition percent of the screen. The resulting scale
 * and position are stored so SetToInitScale and SetToInitPos can restore them later.
 */
using UnityEngine;

public class UITDItem : MonoBehaviour
{
	public enum ScreenConstraints : int
	{
		None,
		FitToScreen,
		Width,
		Height,
	}

	public enum ScreenPosition : int
	{
		ButtomLeft,
		ButtomCenter,
		ButtomRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		TopLeft,
		TopCenter,
		TopRight,
	}

	#region Public Variables
	public ScreenPosition position;
	/// <summary>
	/// Extra scale in percent added on top of the screen factor; 10 makes each factor 10% larger,
	/// negative values shrink it.
	/// </summary>
	public int offsetScale;
	public int defaultWidth = 2600;
	public int defaultHeight = 1460;
	/// <summary>
	/// -1 means unset, and Awake then stops early. After Awake has run fully, this holds the scaled
	/// width in whole pixels.
	/// </summary>
	public float itemWidth = -1;
	public float itemHeight = -1;
	public ScreenConstraints constrain = ScreenConstraints.Height;
	#endregion

	#region Private Variables
	Size cSizePx;
	Vector3 _initPosition = Vector3.zero;
	Vector3 _initScale = Vector3.zero;
	#endregion

	/// <summary>
	/// Shift from the anchor in percent of screen width and height, applied once at the end of
	/// Awake.
	/// </summary>
	public Vector2 offsetPossition = Vector2.zero;

	#region Public Properties
	public bool Active {
		get {
			return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive (value);
		}
	}

	public Vector3 InitPosition {
		get {
			return _initPosition;
		}
	}

	public Vector3 InitSize {
		get {
			return _initScale;
		}
	}

	/// <summary>
	/// The getter reports the rounded local z; the setter writes the negated value into z and keeps
	/// x and y.
	/// </summary>
	public int Layer	{
		get {
			return Mathf.RoundToInt (transform.localPosition.z);
		}
		set {
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -value);
		}
	}
	#endregion

	#region Public Methods
	public void SetToInitPos ()	{
		transform.localPosition = _initPosition;
	}

	public void SetToInitScale ()	{
		transform.localScale = _initScale;
	}

	/// <summary>
	/// The anchor setters put the element at a screen corner, edge midpoint or centre in pixels and
	/// keep z; halves use integer division, so a 1025-pixel width gives 512.
	/// </summary>
	public void SetToButtomLeft () {
		transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
	}
	
	public void SetToButtomCenter () {
		transform.localPosition = new Vector3 (Screen.width / 2, 0, transform.localPosition.z);
	}
	
	public void SetToButtomRight () {
		transform.localPosition = new Vector3 (Screen.width, 0, transform.localPosition.z);
	}
	
	public void SetToMiddleLeft () {
		transform.localPosition = new Vector3 (0, Screen.height / 2, transform.localPosition.z);
	}
	
	public void SetToMiddleCenter () {
		transform.localPosition = new Vector3 (Screen.width / 2, Screen.height / 2, transform.localPosition.z);
	}
	
	public void SetToMiddleRight () {
		transform.localPosition = new Vector3 (Screen.width, Screen.height / 2, transform.localPosition.z);
	}
	
	public void SetToTopLeft () {
		transform.localPosition = new Vector3 (0, Screen.height, transform.localPosition.z);
	}
	
	public void SetToTopCenter () {
		transform.localPosition = new Vector3 (Screen.width / 2, Screen.height, transform.localPosition.z);
	}
	
	public void SetToTopRight () {
		transform.localPosition = new Vector3 (Screen.width, Screen.height, transform.localPosition.z);
	}
	#endregion

	#region Private Methods
	protected void Awake ()
	{
		// Both design sizes are needed to compute the pixel size, so without them scale, position
		// and the stored initial values are left untouched.
		if(itemWidth == -1 || itemHeight == -1)
		{
			Debug.LogWarning("Set width and height item " + name);
			return;
		}

		// None keeps the design size: both factors stay 1.
		float width = 1;
		float height = 1;
		switch (constrain) {
		case ScreenConstraints.Height:
			// Height keeps the aspect by using the height ratio for both axes: a 730-pixel-high
			// screen against 1460 gives 0.5 on x and y.
			height = (float)Screen.height / (float)defaultHeight;
			width = height;
			break;

		case ScreenConstraints.Width:
			width = (float)Screen.width / (float)defaultWidth;
			height = width;
			break;

		// FitToScreen scales each axis separately, which stretches the element when the screen
		// aspect differs from 2600:1460.
		case ScreenConstraints.FitToScreen:
			width = (float)Screen.width / (float)defaultWidth;
			height = (float)Screen.height / (float)defaultHeight;
			break;
		}

		// Example: a factor of 0.5 with offsetScale 10 becomes 0.55.
		width += width * offsetScale/100f;
		height += height * offsetScale/100f;
		transform.localScale = new Vector3 (width, height, 1);

		// The pixel size comes from the applied scale: itemWidth 200 at scale 0.55 rounds to 110.
		cSizePx = new Size(Mathf.RoundToInt(transform.localScale.x * itemWidth),
		                   Mathf.RoundToInt(transform.localScale.y * itemHeight));

		itemWidth = cSizePx.Width;
		itemHeight = cSizePx.Height;

		//Set Initial Size
		_initScale = transform.localScale;
		// A position value outside the nine cases leaves the element where it already was.
		switch (position) {
		case ScreenPosition.ButtomLeft:
			SetToButtomLeft ();
			break;
			
		case ScreenPosition.ButtomCenter:
			SetToButtomCenter ();
			break;
			
		case ScreenPosition.ButtomRight:
			SetToButtomRight ();
			break;
			
		case ScreenPosition.MiddleLeft:
			SetToMiddleLeft ();
			break;
			
		case ScreenPosition.MiddleCenter:
			SetToMiddleCenter ();
			break;
			
		case ScreenPosition.MiddleRight:
			SetToMiddleRight ();
			break;
			
		case ScreenPosition.TopLeft:
			SetToTopLeft ();
			break;
			
		case ScreenPosition.TopCenter:
			SetToTopCenter ();
			break;
			
		case ScreenPosition.TopRight:
			SetToTopRight ();
			break;
		}

		// An offsetPossition.x of 10 on a 1920-pixel screen adds 192; z is set again from Layer,
		// which is the rounded current z.
		transform.localPosition = new Vector3 (transform.localPosition.x + Screen.width * offsetPossition.x / 100, transform.localPosition.y + Screen.height * offsetPossition.y/100, Layer);
		// Captured after the offset so that SetToInitPos restores the final placement.
		_initPosition = transform.localPosition;
	}
	#endregion
}
