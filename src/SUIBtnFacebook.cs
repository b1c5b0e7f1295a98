/*
 * Shares a game post on Facebook through the FB SDK. It initializes the SDK once per run, logs the
 * user in on demand and then posts a feed story chosen by the loaded scene. While an init, login
 * or post is in flight, Enable is false and hideGraphics is inactive until a callback restores
 * them. DataStorage.Instance.FBInit is the shared flag that lets later instances skip FB.Init.
 */
using UnityEngine;

public class SUIBtnFacebook : Button2D
{
	public GameObject hideGraphics;

	void Awake()
	{
		// Only an instance that finds FBInit unset calls FB.Init; SetInitFB re-enables the button
		// and sets the flag once the SDK reports ready.
		if(!DataStorage.Instance.FBInit)
		{
			FbDebug.Warn("**** FB INIT DONE!!!!!!");
			Enable = false;
			FB.Init(SetInitFB, null, null);
		}
		else
		{
			Enable = true;
		}
	}
	
	void OnMouseDown ()
	{
		Enable = false;
		HideGraphics(false);
		
		FbDebug.Warn("**** CLICK USER IS LOGGED: " + FB.IsLoggedIn);
		
		base.OnMouseDown ();
		// A logged-in user goes straight to the post; otherwise the post waits for LoginCallback.
		if(!FB.IsLoggedIn)
		{
			FB.Login("email,basic_info,publish_actions", LoginCallback);
		}
		else
		{
			PostOnFB();
		}
	}

	private void SetInitFB()
	{
		Enable = true;
		DataStorage.Instance.FBInit = true;
	}
	
	/////////////////// FB social
	private void LoginCallback(FBResult result) 
	{
		Enable = true;
		if (FB.IsLoggedIn) 
		{
			PostOnFB();
		}
		else
		{
			// Not logged (Cancel)
			FbDebug.Warn("**** USER IS NOT LOGGED: " + result);
			// A cancelled login restores the hidden graphics here, because no feed callback will
			// follow.
			HideGraphics(true);
		}
	}

	private void FeedCallback(FBResult result) 
	{
		FbDebug.Warn("**** RESULT AFTER POST: " + result);
				
		HideGraphics(true);
		
		Enable = true;
	}

	private void PostOnFB()
	{
		string linkToSite = string.Empty;

		// Content depends on substrings of the loaded scene name. If none of main, story, survival
		// or map match, no feed is sent and FeedCallback never runs.
		if(Application.loadedLevelName.Contains("main"))
		{
			linkToSite = DataStorage.Instance.linkGooglePlay;

			FB.Feed(string.Empty, linkToSite, Messages.Instance.social_TITLE, 
				Messages.Instance.social_CAPTION, 
				Messages.Instance.social_DESCRIPTION_MAIN, 
				"http://share.example/3dGames/lumnia/fb_share_imgs/main.png", 
				string.Empty, string.Empty, string.Empty, string.Empty, null, FeedCallback);
		}
		else if(Application.loadedLevelName.Contains("story"))
		{
			linkToSite = DataStorage.Instance.linkGooglePlay;
			
			FB.Feed(string.Empty, linkToSite, Messages.Instance.social_TITLE, 
				Messages.Instance.social_CAPTION, 
				Messages.Instance.social_DESCRIPTION_STORY.Replace("XlevelX", DataManager.Instance.Bastion.ToString()), 
				"http://share.example/3dGames/lumnia/fb_share_imgs/season_" + DataManager.Instance.Season + ".png", 
				string.Empty, string.Empty, string.Empty, string.Empty, null, FeedCallback);
		}

		if(Application.loadedLevelName.Contains("survival"))
		{
			linkToSite = DataStorage.Instance.linkGooglePlay;
			
			FB.Feed(string.Empty, linkToSite, Messages.Instance.social_TITLE, 
				Messages.Instance.social_CAPTION, 
				Messages.Instance.social_DESCRIPTION_SURVIVAL, 
				"http://share.example/3dGames/lumnia/fb_share_imgs/survival.png", 
				string.Empty, string.Empty, string.Empty, string.Empty, null, FeedCallback);
		}
		else if(Application.loadedLevelName.Contains("map"))
		{
			linkToSite = DataStorage.Instance.linkGooglePlay;
			
			// The map text shows the previous bastion: with Bastion 4 the XlevelX placeholder
			// becomes "3", while the story text uses Bastion itself.
			FB.Feed(string.Empty, linkToSite, Messages.Instance.social_TITLE, 
				Messages.Instance.social_CAPTION, 
				Messages.Instance.social_DESCRIPTION_MAP.Replace("XlevelX", (DataManager.Instance.Bastion - 1).ToString()), 
				"http://share.example/3dGames/lumnia/fb_share_imgs/season_" + DataManager.Instance.Season + ".png", 
				string.Empty, string.Empty, string.Empty, string.Empty, null, FeedCallback);
		}
	}

	private void HideGraphics(bool state)
	{
		// hideGraphics is optional; with none assigned, the show and hide calls do nothing.
		if(hideGraphics != null)
		{
			hideGraphics.SetActive(state);
		}
	}
}
