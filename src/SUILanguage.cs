/*
 * Language picker: the first tap on any button sets DataManager's selected language from that
 * button's name, fades to black over 2 s and then loads the intro scene.
 */
using System;
using UnityEngine;

public class SUILanguage : SUI 
{
	public GameObject2D blackScreen;
	public Button2D[] btns;

	void Start()
	{
		foreach(Button2D btn in btns)
		{
			btn.Click += HandleClick;
		}
	} 

	private void HandleClick(Button2D btn)
	{
		foreach(Button2D bt in btns)
		{
			// Every button is unsubscribed on the first tap, so further taps during the fade are
			// ignored.
			bt.Click -= HandleClick;
			
			if(bt == btn)
			{
				// Names are matched by substring in this order and the first hit wins: a name
				// containing both "en" and "fr" selects EN. If none match, the language stays
				// unchanged but the fade and scene load still run.
				if(btn.name.Contains("ro"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.RO;
				}
				else if(btn.name.Contains("en"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
				}
				else if(btn.name.Contains("it"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.IT;
				}
				else if(btn.name.Contains("fr"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.FR;
				}
				else if(btn.name.Contains("sp"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.SP;
				}
				else if(btn.name.Contains("gr"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.GR;
				}
				else if(btn.name.Contains("hun"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.HUN;
				}
				else if(btn.name.Contains("cz"))
				{
					DataManager.Instance.SelectedLanguage = DataManager.Language.CZ;
				}
			}
		}

		FadeScreen.Instance.FadeIn(2f);
		FadeScreen.Instance.FadeComplete += HandleFadeComplete;
	}

	private void HandleFadeComplete()
	{
		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
		DataStorage.Instance.LoadScene("1_intro");
	}

	void OnDestroy()
	{
		foreach(Button2D btn in btns)
		{
			btn.Click -= HandleClick;
		}
	}
}
