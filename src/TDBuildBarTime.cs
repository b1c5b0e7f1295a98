/*
 * Timed progress bar for building work. ScaleBar sets the bar's x scale, with y fixed at 1 and z
 * at 0.5. ShowBar turns the background renderer and the bar object on or off together. An upgrade
 * grows the bar from 0 to MAX and a downgrade shrinks it from MAX to 0. Both change the bar
 * linearly over the given duration, and Complete hides the bar when iTween finishes.
 */
using UnityEngine;

public class TDBuildBarTime : MonoBehaviour {
	
	public GameObject bg;
	public GameObject bar;	
	public float MAX = 1f;
	
	private bool _showBar = false;
	
	void Awake(){
		// Sets MAX to 1 again, replacing any value set in the inspector.
		MAX = 1f;
		Reset();
	}
	
	public void Reset(){
		ShowBar = false;
		ScaleBar = MAX;
		iTween.Stop(bar);
	}
	
	public void ShowUpgradeBar(float _duration){
		ShowBar = true;
		ScaleBar = 0f;
		iTween.ScaleTo(bar, iTween.Hash("x", MAX, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	public void ShowDowngradeBar(float _duration){
		ShowBar = true;
		ScaleBar = MAX;
		iTween.ScaleTo(bar, iTween.Hash("x", 0f, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// This overload has no completion callback, so the bar stays visible after the resize.
	/// </summary>
	public void RescaleBar(float _duration, float _scale){
		if(!ShowBar) ShowBar = true;
		iTween.ScaleTo(bar, iTween.Hash("x", _scale, "time", _duration, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Jumps to _from first, then scales to _to and hides the bar when the resize finishes.
	/// </summary>
	public void RescaleBar(float _from, float _to, float _duration){
		if(!ShowBar) ShowBar = true;
		ScaleBar = _from;
		iTween.ScaleTo(bar, iTween.Hash("x", _to, "time", _duration, "easetype", iTween.EaseType.linear, "oncomplete", "Complete", "oncompletetarget", gameObject));
	}
	
	public void UpdateRescale(float _valueTo){
		ScaleBar = _valueTo;
	}
	
	public bool ShowBar{
		get{ return _showBar; }
		set{
			_showBar = value;
			bg.renderer.enabled = value;
			bar.SetActive(value);
		}
	}
	
	public float ScaleBar{
		get{ return bar.transform.localScale.x; }
		set{ bar.transform.localScale = new Vector3(value, 1f, 0.5f); }
	}
	
	void Complete(){
		ShowBar = false;
	}
}
