/*
 * Full-screen overlay. FadeIn activates it, sizes it to the screen plus a few pixels of margin and
 * fades it to opaque in half a second. FadeOut fades the alpha back to zero but leaves the overlay
 * active.
 */
using UnityEngine;

public class UIBlackScreen : UITDParent {

	// Use this for initialization
	void Awake () {
		base.Awake();
	}
	
	// -------------------------
	public void FadeIn()
	{
		Active = true;
		transform.localScale = new Vector3(Screen.width + 5, Screen.height + 10, 1);
		transform.localPosition = new Vector3(Screen.width/2 - 2.5f, Screen.height/2 - 2.5f, -1);
		iTween.ColorTo(this.gameObject, iTween.Hash("a", 1f, "time", 0.5f));
	}
	
	// -------------------------
	public void FadeOut()
	{
		iTween.ColorTo(this.gameObject, iTween.Hash("a", 0f, "time", 0.5f));
	}
}
