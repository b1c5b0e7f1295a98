/*
 * Bottom menu of the map scene. It starts hidden below the screen and is slid in by ShowOptions
 * after the coin animation. A button tap plays a click, fades out and loads either the next story
 * season or the main menu.
 */
using System;
using UnityEngine;

public class SUIMenuMap : SUI 
{
	public SUIRootMap rootRef;
	public Button2D btnNext;
	public Button2D btnBack;

	public Label2D txtNext;
	public Label2D txtBack;

	public AudioClip audioClick;

	void Start()
	{
		visiblePosition = StartPosition3D;
		// Hidden y is the panel height plus 15, converted to units and negated; for example,
		// Height 100 and pixelsPerUnit 100 give -1.15.
		hiddenPosition = new Vector3(StartPosition3D.x, (Height + 15) / pixelsPerUnit * -1, StartPosition3D.z);

		btnNext.Click += HandleClick;
		btnBack.Click += HandleClick;
		Hide();
	}
	
	private void HandleClick(Button2D btn)
	{
		audio.clip = audioClick;
		audio.loop = false;
		audio.Play();
		btnClicked = btn;
		// The fade lasts as long as the click clip; removing before adding keeps a single
		// subscription after repeated taps.
		FadeScreen.Instance.FadeIn(audio.clip.length);
		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
		FadeScreen.Instance.FadeComplete += HandleFadeComplete;
	}

	private Button2D btnClicked;

	private void HandleFadeComplete()
	{
		// The target scene is chosen from the remembered button's name, "next" or "back".
		if(btnClicked.name.Contains("next"))
		{
			DataStorage.Instance.LoadScene("3_story_season_" + DataManager.Instance.Season);
		}
		else if(btnClicked.name.Contains("back"))
		{
			DataStorage.Instance.LoadScene("2_main_menu");
		}
	}

	public void ShowOptions()
	{
		AdMob.Instance.LoadAd();
		
		txtBack.Text = Messages.Instance.ingame_BTN_MAP_MAIN_MENU;
		txtNext.Text = Messages.Instance.ingame_BTN_NEXT_LEVEL;
		
		animDuration = 1f;
		ShowWithMotion();
		audio.volume = DataManager.Instance.VolumeMobile;
		audio.Play();
	}

	void OnDestroy()
	{
		btnNext.Click -= HandleClick;
		btnBack.Click -= HandleClick;

		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
	}
}
