/*
 * Slides a one-line warning up from below the screen and back down after 3 s.
 */
using UnityEngine;

public class UITDWarning : UITDParent
{
	public UITDButton warning;

	public void Show(string msg)
	{
		Active = true;

		warning.transform.localPosition = new Vector3(Screen.width * 0.5f, -warning.itemHeight);

		iTween.MoveTo(warning.gameObject, iTween.Hash("position", warning.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );

		warning.Label = msg;

		// A new Show drops the pending Hide, so each warning stays its full 3 s.
		CancelInvoke("Hide");
		Invoke("Hide", 3f);
	}

	public void Hide()
	{
		// When the slide down ends, iTween calls CompleteHide on this object, which deactivates
		// the panel.
		iTween.MoveTo(warning.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -warning.itemHeight), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteHide", "oncompletetarget", this.gameObject) );
	
	}

	private void CompleteHide()
	{
		Active = false;
	}
}
