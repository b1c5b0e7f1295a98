/*
 * Lets the finger button drop menu layer 5 into place and then shake it. Start raises that layer
 * by its own height. The first click tweens it back to its start position with an overshooting
 * ease, and each later click shakes it. inTransition ignores clicks until iTween calls Complete.
 */
using UnityEngine;

public class MenuLayers : MonoBehaviour
{
    public UITDButton fingerBtn;

	public GameObject2D[] layers;

	private bool oneTime;
	private bool inTransition;
	
	private void Start()
	{
		fingerBtn.Click += HandleClick;

		// This offset gives the first click a distance to travel; the layers array needs at least
		// six entries.
		layers[5].Y += layers[5].Height;
	}

	private void HandleClick (UITDButton btn)
	{
		// Prevent pressing when show transition and shake
        if (inTransition) return;

        if (!oneTime)
        {
            oneTime = true;

            inTransition = true;
            iTween.MoveTo(layers[5].gameObject, iTween.Hash("y", layers[5].StartPosition.y / layers[5].pixelsPerUnit, "time", 0.5f,
                                                            "easetype", iTween.EaseType.easeOutBack,
                                                            "islocal", true,
                                                            "oncomplete", "Complete",
                                                            "oncompletetarget", gameObject));
        }
        else
        {
            inTransition = true;
            iTween.ShakePosition(layers[5].gameObject, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0),
                                                                   "time", 0.5f,
                                                                   "islocal", true,
                                                                   "oncomplete", "Complete",
                                                                   "oncompletetarget", gameObject));
        }
	}

	/// <summary>
	/// iTween calls this by name on this gameObject through oncomplete, so renaming it leaves
	/// inTransition stuck at true and blocks all clicks.
	/// </summary>
	private void Complete()
	{
		inTransition = false;
	}
}
