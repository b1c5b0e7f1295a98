using UnityEngine;

/// <summary>
/// The 2D screen camera. Screen2D is the screen size in pixels; the nine anchors are the screen's
/// corners, edge middles and centre in world units, pixelsToUnits pixels to a unit, around the
/// camera's position.
/// </summary>
public class Camera2D : MonoBehaviour {
	public enum ScreenRatio {
		r5_4, r4_3, r3_2, r16_10, r16_9
	}

	/// <summary>
	/// Assigned in Awake; null until a 2D camera has woken in the scene.
	/// </summary>
	public static Camera2D Instance;

	public float pixelsToUnits = 100f;

	void Awake() {
		Instance = this;
	}

	public Size Screen2D {
		get { return new Size(Screen.width, Screen.height); }
	}

	/// <summary>
	/// The listed ratio nearest the screen's long side over its short side, so 1280x720 is r16_9.
	/// </summary>
	public ScreenRatio Ratio {
		get {
			float ratio = Screen.width > Screen.height ? (float)Screen.width / Screen.height : (float)Screen.height / Screen.width;
			float[] values = { 5f / 4f, 4f / 3f, 3f / 2f, 16f / 10f, 16f / 9f };
			int nearest = 0;
			for (int i = 1; i < values.Length; i++) {
				if (Mathf.Abs(values[i] - ratio) < Mathf.Abs(values[nearest] - ratio)) {
					nearest = i;
				}
			}
			return (ScreenRatio)nearest;
		}
	}

	public Vector3 ButtomLeft { get { return Anchor(-1, -1); } }
	public Vector3 ButtomCenter { get { return Anchor(0, -1); } }
	public Vector3 ButtomRight { get { return Anchor(1, -1); } }
	public Vector3 MiddleLeft { get { return Anchor(-1, 0); } }
	public Vector3 MiddleCenter { get { return Anchor(0, 0); } }
	public Vector3 MiddleRight { get { return Anchor(1, 0); } }
	public Vector3 TopLeft { get { return Anchor(-1, 1); } }
	public Vector3 TopCenter { get { return Anchor(0, 1); } }
	public Vector3 TopRight { get { return Anchor(1, 1); } }

	/// <summary>
	/// Half a screen to the side given by x and y (-1, 0 or 1) from the camera, at z 0.
	/// </summary>
	Vector3 Anchor(int x, int y) {
		return new Vector3(transform.position.x + x * Screen2D.Width / 2f / pixelsToUnits,
		                   transform.position.y + y * Screen2D.Height / 2f / pixelsToUnits, 0);
	}
}
