/*
 * Button that raises Click and Hover to its subscribers. On a click it also spawns an optional
 * particle effect, plays the shake chosen by anim and tints six main-menu types. A shake started
 * by a click turns the collider off until iTween calls Complete, which turns it back on and resets
 * a tinted colour to white. IsEnable blocks clicks through the collider and greys the Background
 * sprite and the optional Label child. SetColor and SetLabel look those children up by name on
 * every call.
 */
using UnityEngine;

public class UITDButton : UITDItem {

	public enum Type
	{
		/// <summary>
		/// Other screens switch on this value in their Click handlers, and a handler can change it
		/// at run time, as the Survival button does when it becomes Buy.
		/// </summary>
		NewGame, Resume, Options, Ok, Close, Yes, No, Quit, Accept, Cancel, Upgrade, Destroy, Info, Resolutions, Arrow, Story, Survival, NextLevel, MainMenu, TimeScale, Replay, GamePlay, FingerPrint, Level, Back, Sublevel, Volume, Quality, Language, Buy, None, Facebook
	}
	
	public delegate void click(UITDButton btn);
	public event click Click;
	
	public delegate void hover(UITDButton btn, bool _isHover);
	public event hover Hover;
	
	public enum Anim
	{
		None, ShakePosition, ShakeRotation, ShakePosAndRot, Effect
	}
	
	public Type type;
	public Anim anim;
	public ParticleSystem effParticle;
	/// <summary>
	/// Opaque white means "no tint": ColorButton and Complete both skip recolouring when tint
	/// equals (1,1,1,1).
	/// </summary>
	public Color tint = new Color(1,1,1,1);
	
	public Resolution resolution;
	
	private bool _isVisible = false;
	private bool _isEnable = true;
	
	/// <summary>
	/// Public, so Unity serializes it and it can be set in the Inspector; code reads it through the
	/// read-only Index.
	/// </summary>
	public int _index = -1;
	public int Index
	{
		get
		{
			return _index;
		}
	}
	
	private string _label = string.Empty;
	public string Label
	{
		get
		{
			return _label;
		}
		set
		{
			_label = value;
			SetLabel(value);
		}
	}
	
	public bool IsVisible
	{
		get
		{
			return _isVisible;
		}
		set
		{
			_isVisible = value;
			gameObject.SetActive(value);
			// The collider follows IsEnable, so a disabled button stays unclickable.
			collider.enabled = _isEnable;
		}
	}
	
	public bool IsEnable
	{
		get
		{
			return _isEnable;
		}
		set
		{
			_isEnable = value;
			
			// Turning the collider off is what blocks clicks; the grey colour only shows that
			// state.
			gameObject.collider.enabled = value;
			
			if(value)
			{
				SetColor(new Color(1,1,1,1));
			}
			else
			{
				SetColor(Color.grey);
			}
		}
	}
	
	// -------------------------------
	void Awake () 
	{
		base.Awake();
		tag = "sEffect";
	}
	
	// ----------------------------
	void OnClick()
    {
		// Subscribers run before the particle, the shake and the tint.
		if(Click != null)
		{
			Click(this);
		}
		
		if(effParticle != null)
		{
			// The particle is spawned half a unit nearer the camera on z and is not parented to
			// the button.
			Instantiate(effParticle, transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);
		}
		
		AnimateButton();
		
		// Only these six types are tinted on click.
		if(type == Type.NewGame || type == Type.Resume || type == Type.Options || type == Type.Quit ||
			type == Type.Story || type == Type.Survival)
		{
			ColorButton();
		}
    }
	
	// -----------------------
	void OnHover (bool _isHover)
	{
		if(Hover != null)
		{
			Hover(this, _isHover);
		}
	}
	
	// ---------------------------------------------
	private void AnimateButton()
	{
		// The collider is turned off, so the button cannot be clicked again until the half-second
		// shake calls Complete. With ShakePosAndRot only the rotation tween carries oncomplete, so
		// Complete runs once.
		if(anim == Anim.ShakePosition)
		{
			collider.enabled = false;
			iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.05f, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
		else if(anim == Anim.ShakeRotation)
		{
			collider.enabled = false;
			iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
		else if(anim == Anim.ShakePosAndRot)
		{
			collider.enabled = false;
			iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.05f, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
	}
	
	// ------------------------------
	public void Animate(Anim anim)
	{
		if(anim == Anim.ShakePosition)
		{
			iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.05f, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
		else if(anim == Anim.ShakeRotation)
		{
			iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
		else if(anim == Anim.ShakePosAndRot)
		{
			iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(0.05f, 0, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			iTween.ShakeRotation(gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "Complete"));
		}
	}
	
	// ------------------------------
	private void ColorButton()
	{
		// White tint means there is nothing to apply.
		if(tint == new Color(1, 1, 1, 1)) return;
		
		SetColor(tint);
	}
	
	// -----------------------------------
	private void Complete()
	{
		// Untinted buttons keep their colour; the collider comes back on after the shake either way.
		if(tint != new Color(1, 1, 1, 1)) SetColor(Color.white);
		
		collider.enabled = true;
	}
	
	// -----------------------------------
	private void SetColor(Color _color)
	{
		// Requires a child named Background with a UISprite; the Label child is optional.
		transform.FindChild("Background").GetComponent<UISprite>().color = _color;
		if(transform.FindChild("Label") != null)
		{
			transform.FindChild("Label").GetComponent<UILabel>().color = _color;
		}
	}
	
	private void SetLabel(string _txt)
	{
		if(transform.FindChild("Label") != null)
		{
			transform.FindChild("Label").GetComponent<UILabel>().text = _txt;
		}
		else
		{
			// The text is still stored in _label even when there is no Label child to show it.
			Debug.LogWarning("Button '" + name + "' dosen't have a label.");
		}
	}
}
