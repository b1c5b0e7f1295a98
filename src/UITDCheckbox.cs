/*
 * Wraps a UICheckbox and raises Check when its checked state really changes. Its properties drive
 * the collider and the Background colour. A checked box keeps its collider off, so a click cannot
 * uncheck it; only setting isChecked to false makes it clickable again.
 */
using UnityEngine;

public class UITDCheckbox : MonoBehaviour {
	
	public delegate void check(UITDCheckbox _checkbox, bool isChecked);
	public event check Check;
	
	private bool _isChecked = false;
	private bool _isVisible = false;
	private bool _isEnable = false;
	
	private int _ID = -1;
	public int ID
	{
		get
		{
			return _ID;
		}
		set
		{
			_ID = value;
			// The GameObject is renamed too; for example, ID 3 gives "checkbox_3".
			name = "checkbox_" + value;
		}
	}
	
	public bool isVisible
	{
		get
		{
			return _isVisible;
		}
		set
		{
			_isVisible = value;
			gameObject.SetActive(value);
		}
	}
	
	public bool isEnable
	{
		get
		{
			return _isEnable;
		}
		set
		{
			_isEnable = value;
			// Even when enabled, a checked box stays unclickable.
			collider.enabled = value && !_isChecked;
			
			if(value)
			{
				SetColor(Color.white);
			}
			else
			{
				SetColor(Color.grey);
			}
		}
	}
	
	public bool isChecked
	{
		get
		{
			return _isChecked;
		}
		set
		{
			_isChecked = value;
			// _isChecked is updated before the value is forwarded. If UICheckbox then reports the
			// change through OnActivate, the comparison there finds no difference and Check is not
			// raised.
			collider.enabled = !value;
			GetComponent<UICheckbox>().isChecked = value;	
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		
	}
	
	void OnActivate(bool isActive)
	{
        // Repeated reports of the same state raise no event.
        if (isActive != _isChecked)
        {
            _isChecked = isActive;
			
			if(Check != null)
			{
				Check(this, isActive);
			}
        }
	}
	
	void SetColor(Color _color)
	{
		transform.FindChild("Background").GetComponent<UISprite>().color = _color;
	}
}
