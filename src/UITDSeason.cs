/*
 * A season entry that eases between an enabled and a disabled look. SetEnableLevel or
 * SetDisableLevel records the target position and the start time. For the next half second,
 * LateUpdate moves colour, scale and position part of the way toward the matching targets each
 * frame, and InTransition reports true while it does.
 */
using UnityEngine;

public class UITDSeason : UITDItem
{
	#region Public Variables
	public UISprite sprite;
	public int _index = -1;
	#endregion

	#region Private Variables
	bool _disable = false;
	bool _transition = false;
	
	Color disableColor = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	Color enableColor = Color.white;
	
	Vector3 disableSize = Vector3.zero;
	Vector3 enableSize = Vector3.zero;
	
	Vector3 newPos = Vector3.zero;
	/// <summary>
	/// The initial -1 keeps LateUpdate idle until a level setter is called, since -0.5 is never
	/// later than Time.time.
	/// </summary>
	float cTime = -1;
	#endregion

	#region Public Properties
	public bool IsDisabled {
		get {
			return _disable;
		}
	}

	public bool InTransition {
		get {
			return _transition;
		}
	}

	public int Index {
		get {
			return _index;
		}
	}
	#endregion

	#region Public Methods
	public void SetDisableColor ()
	{
		sprite.color = disableColor;
	}

	public void SetDisableSize ()
	{
		transform.localScale = disableSize;
	}

	public void SetPosition (Vector3 pos)
	{
		transform.localPosition = pos;
	}

	public void SetDisableLevel (Vector3 pos)
	{
		Active = true;
		cTime = Time.time;
		
		_disable = true;
		
		newPos = pos;
	}
	
	public void SetEnableLevel (Vector3 pos)
	{
		Active = true;
		cTime = Time.time;
		
		_disable = false;
		
		newPos = pos;
	}
	#endregion

	#region Private Methods
	void Awake ()
	{
		// UITDItem's sizing runs first so InitSize and localScale hold the screen-fitted scale;
		// the disabled size is 60% of that scale.
		base.Awake();
		
		enableSize = InitSize;
		disableSize = transform.localScale * 0.6f;
	}

	void LateUpdate ()
	{
		// Each frame covers 10% of the remaining gap, so progress depends on the frame rate; after
		// 0.5 s the values stop wherever they have reached.
		if (cTime + 0.5f > Time.time) {
			_transition = true;
			if (_disable) {
				sprite.color = Color.Lerp (sprite.color, disableColor, 0.1f);
				transform.localScale = Vector3.Lerp (transform.localScale, disableSize, 0.1f);
				transform.localPosition = Vector3.Lerp (transform.localPosition, newPos, 0.1f);
			}
			else {
				sprite.color = Color.Lerp(sprite.color, enableColor, 0.1f);
				transform.localScale = Vector3.Lerp (transform.localScale, enableSize, 0.1f);
				transform.localPosition = Vector3.Lerp (transform.localPosition, newPos, 0.1f);
			}
		}
		else {
			_transition = false;
		}
	}
	#endregion
}
