/*
 * Fades a sprite toward a target alpha while bobbing it vertically, and deactivates the object
 * once faded out; setting Show reactivates it and sets the target.
 */
using UnityEngine;

public class IndicatorAnim : MonoBehaviour {

	public enum IndicateTo
	{
		Down= 0,
		Up
	}	
	
	public IndicateTo indicator;
	private SpriteRenderer sprite;
	
	private float alpha;
	private bool _show = false;
	
	public bool Show
	{
		get
		{
			return _show;
		}
		set
		{
			Active = true;
			_show = value;
			// True gives alpha 1, false alpha 0.
			alpha = System.Convert.ToInt32(value);
		}
	}	
	
	public bool Active
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}	
	
	void OnEnable()
	{
		sprite = GetComponent<SpriteRenderer>();
	}
	
	void LateUpdate () {
		// Closes 10% of the remaining gap each frame, so fade speed depends on frame rate.
		sprite.color = Color.Lerp(sprite.color, new Color(1f, 1f, 1f, alpha), 0.1f);
		
		if(indicator == IndicateTo.Down)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 2f+ Mathf.Cos(Time.time*3)*0.5f, transform.localPosition.z);
		}
		else if(indicator == IndicateTo.Up)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Cos(Time.time*3)*0.5f-3f, transform.localPosition.z);
		}
		

		// Deactivating stops LateUpdate until Show is set again.
		if(sprite.color.a < 0.01f)
			Active = false;
	}
}
