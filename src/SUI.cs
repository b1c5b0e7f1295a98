/*
 * Base panel that moves between visiblePosition and hiddenPosition in local space. It can move
 * instantly or with a 0.25-second iTween slide. iTween calls CompleteShow and CompleteHide by name
 * when the slide ends. These methods clear inTransition, set isVisible and switch Active.
 */
using UnityEngine;

public class SUI : GameObject2D {
	
	protected bool inTransition = false;
	protected bool isVisible = false;
	protected float animDuration = 0.25f;
	protected Vector3 visiblePosition = Vector3.zero;
	protected Vector3 hiddenPosition = Vector3.zero;
	
	public void ShowWithMotion(){
		// The panel is activated before the slide starts so that the movement can be seen.
		Active = true;
		inTransition = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", visiblePosition, "time", animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteShow", "oncompletetarget", gameObject, "islocal", true));
	}
	
	public void Show(){
		transform.localPosition = visiblePosition;
		CompleteShow();
	}
	
	public void HideWithMotion(){
		// Active stays true until CompleteHide runs, so the panel remains visible while it slides
		// out.
		inTransition = true;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", hiddenPosition, "time", animDuration, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CompleteHide", "oncompletetarget", gameObject, "islocal", true));
	}
	
	public void Hide(){
		transform.localPosition = hiddenPosition;
		CompleteHide();
	}
	
	/// <summary>
	/// Called by iTween through the "oncomplete" name, or directly by Show.
	/// </summary>
	protected void CompleteShow(){
		inTransition = false;
		isVisible = true;
		Active = true;
	}
	
	protected void CompleteHide(){
		isVisible = false;
		inTransition = false;
		Active = false;
	}
}
