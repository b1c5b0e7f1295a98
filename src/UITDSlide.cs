/*
 * Horizontally draggable strip of info items. Each enable waits 0.1 s, measures the items'
 * farthest distance from screen centre, slides the strip in from the right and then turns dragging
 * on. AnimateOut turns dragging off and slides it back out. LateUpdate turns pointer drags into a
 * target x and eases toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITDSlide : UITDParent
{
	public UITDItem[] infoBtns;
	protected float posX;
	protected float lastPosX;
	/// <summary>
	/// Stays -1 until OnEnable sizes it to 1.85 screen widths.
	/// </summary>
	public float itemWidth = -1f;
	public float itemHeight = -1f;
	
	protected float longestDistance = 1f;

	bool _enable = false;

	public bool Enable
	{
		get{return _enable;}
		set{_enable = value;}
	}

	protected void OnEnable()
	{
		itemWidth = Screen.width * 1.85f;
		itemHeight = Screen.height;
		posX = transform.localPosition.x;
		
		StartCoroutine("AnimateIn");
	}

	protected void Start()
	{
		foreach(UITDItem btn in infoBtns)
		{
			btn.Active = false;
		}
	}

	IEnumerator AnimateIn()
	{
		yield return new WaitForSeconds(0.1f);
		
		float itemDist = 0f;
		transform.localPosition = Vector3.zero;

		foreach(UITDItem item in infoBtns)
		{
			// longestDistance is never reset, so it keeps the largest value seen over all enables.
			itemDist = Mathf.Abs(Screen.width / 2 - (item.transform.localPosition.x + transform.localPosition.x) );
			
			if(longestDistance < itemDist)
			{
				longestDistance = itemDist;
			}
			
			item.Active = true;
		}

		transform.localPosition = new Vector3(Screen.width, transform.localPosition.y, transform.localPosition.z);

		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );

		yield return new WaitForSeconds(0.5f);

		_enable = true;
	}

	public void AnimateOut()
	{
		_enable = false;

		iTween.MoveTo(gameObject, iTween.Hash("x", Screen.width, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
	}
	
	protected void LateUpdate()
	{
		if(!_enable) return;

		if (Input.GetMouseButtonDown(0))
		{
			lastPosX = Input.mousePosition.x;
		}
		else if (Input.GetMouseButton(0))
		{
			float delta = Input.mousePosition.x - lastPosX;
			
			// Drag distance is scaled by itemWidth over screen width: at Screen.width 1000
			// (itemWidth 1850), a 100 px drag moves posX by 185.
			posX += (delta / Screen.width) * itemWidth;
			
			lastPosX = Input.mousePosition.x;
		}
		
		if (posX > 0f)
		{
			posX = 0f;
		}
		
		// The strip may move left only until its right edge reaches the screen edge: at width
		// 1000, posX stops at -849.9.
		if (posX < -(itemWidth - Screen.width))
		{
			posX = -(itemWidth - Screen.width) + 0.1f;
		}
		
		// Every frame except the release frame moves 10% of the remaining way toward posX.
		if(!Input.GetMouseButtonUp(0))
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(posX, 0f, 0f), 0.1f);
		}
	}
}
