/*
 * Season screen: each enable slides the back button in from below, then hooks the back button and
 * the levels panel and raises Show. Back, Escape or picking a level runs HideLevels. It raises
 * Hide, unhooks both, slides the button and carousel away and after 0.5 s returns to the game
 * modes panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITDSeasons : UITDParent
{

	public delegate void show();
	public event show Show;

	public delegate void hide();
	public event hide Hide;

	public delegate void uiBack();
	public event uiBack UIBack;

	public static int selectedSeason = 0;

	public UITDRoot rootRef;
	public UITDCarousel carouselRef;
	public UITDButton backBtn;

	bool isHiding;

	void Awake()
	{
		base.Awake();
	}

	void Start()
	{
		base.Start();
		backBtn.Active = false;
	}

	private void HandleClick(UITDButton btn)
	{
		switch(btn.type)
		{
		case UITDButton.Type.Back:
			// UIBack fires before the hide starts; HideLevels then raises Hide as well.
			if(UIBack != null)
				UIBack();
			StartCoroutine("HideLevels");
			break;
		}
	}

	private void HandleLevelSelected()
	{
		StartCoroutine("HideLevels");
	}

	void OnEnable()
	{
		isHiding = false;
		// isHiding resets here so Escape works again after an earlier hide.
		StartCoroutine("ShowLevels");
	}

	IEnumerator ShowLevels()
	{
		yield return new WaitForSeconds(0.1f);

		backBtn.SetToButtomCenter();
		backBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight);
		backBtn.Active = true;

		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", backBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );

		// Handlers are attached only 0.5 s after enabling, so clicks before the slide-in ends are
		// ignored.
		yield return new WaitForSeconds(0.4f);
		
		backBtn.Click += HandleClick;
		
		rootRef.levelsRef.Click += new UITDLevels.click(HandleLevelSelected);
		rootRef.levelsRef.Active = true;
		
		if(Show != null) Show();
	}

	IEnumerator HideLevels()
	{
		isHiding = true;
		// hide levels
		if(Hide != null) Hide();
		
		backBtn.Click -= HandleClick;
		
		// A new delegate with the same target and method compares equal, so this removes the one
		// added in ShowLevels.
		rootRef.levelsRef.Click -= new UITDLevels.click(HandleLevelSelected);
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -backBtn.itemHeight), "time", 0.5f, "islocal", true) );
		
		carouselRef.AnimateOut();
		
		yield return new WaitForSeconds(0.5f);
		
		// show start page
		rootRef.gameModesRef.Active = true;
		
		// hide levels
		this.Active = false;
	}

	/// <summary>
	/// Escape starts HideLevels unless a hide is already running.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !isHiding)
		{
			StartCoroutine("HideLevels");
		}
	}

}
