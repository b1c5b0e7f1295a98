/*
 * Facebook share button for the menu. On enable, it initialises the Facebook SDK when
 * DataStorage.FBInit is false and keeps the button disabled until the init callback runs. A click
 * records the current scene and shakes the button. If the user is logged in it posts a feed entry;
 * otherwise it logs in first and posts only if the login succeeds. The button also slides to the
 * top centre when the main menu is clicked, and back to its initial position when the game-modes,
 * settings or help screens go back. These handlers are subscribed in Start and removed in
 * OnDestroy.
 */
using UnityEngine;

public class UITDFacebook : UITDParent {
	
	public UITDRoot rootRef;
	public UITDButton fbBtn;

	// Use this for initialization
	void OnEnable () 
	{
		if(!DataStorage.Instance.FBInit)
		{
			FbDebug.Warn("**** FB INIT DONE!!!!!!");
			fbBtn.IsEnable = false;
        	// SetInitFB re-enables the button and sets the shared flag; OnHideUnity only logs.
        	FB.Init(SetInitFB, OnHideUnity);
		}
		else
		{
			fbBtn.IsEnable = true;
		}
	}
	
	// -----------------------------
	void Start () 
	{
		base.Start();
		fbBtn.Click += HandleClick;
		
		rootRef.menuRef.UIMainClick += HandleUIMainClick;
		rootRef.gameModesRef.UIBack += HandleUIBack;
		rootRef.settingsRef.UIBack += HandleUIBack;
		rootRef.helpRef.UIBack += HandleUIBack;
	}
	// -------------------------------------------
    private void SetInitFB()
    {
		fbBtn.IsEnable = true;
		DataStorage.Instance.FBInit = true;
    }

    private void OnHideUnity(bool isGameShown)
    {
		FbDebug.Warn("**** ON HIDE UNITY: " + isGameShown);
    }
	
	// -------------------------------------------
    void LoginCallback(FBResult result)
    {
		// Posting continues only if the login left the user logged in.
		if (FB.IsLoggedIn)
		{
			PostOnFB();
			
		}
		else
		{
			FbDebug.Warn("**** USER IS NOT LOGGED: " + result);
			// A failed login clears ClickDisable and makes the button usable again.
			DataStorage.Instance.ClickDisable = false;
			fbBtn.IsEnable = true;
		}
    }
	
	// -------------------------------------------
    void FeedCallback(FBResult result)
    {
		FbDebug.Warn("**** RESULT AFTER POST: " + result);
		// The button is re-enabled whatever the post result was.
		fbBtn.IsEnable = true;
	}
	
	// ---------------------------------
	void PostOnFB()
	{
		FB.Feed(
            toId: string.Empty,
            link: DataStorage.Instance.linkGooglePlay,
            picture: "http://cdn.example/3dGames/lumnia/fb_share_imgs/main.png",
            linkName: Messages.Instance.social_TITLE,
            linkDescription: Messages.Instance.social_DESCRIPTION_MAIN,
			linkCaption: Messages.Instance.social_CAPTION,
			callback: FeedCallback
        );
	}
	
	// -------------------------
	private void HandleUIBack()
	{
		// Returns the button to its stored local position.
		iTween.MoveTo(fbBtn.gameObject, iTween.Hash("position", fbBtn.InitPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
	}
	
	// ------------------------------
	private void HandleUIMainClick (UITDButton btn)
	{
		// Moves only x, in world units: the camera's top-centre x divided by pixelsToUnits.
		iTween.MoveTo(fbBtn.gameObject, iTween.Hash("x", Camera2D.Instance.TopCenter.x/Camera2D.Instance.pixelsToUnits, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	
	// ------------------------------------
	void HandleClick (UITDButton btn)
	{
		DataStorage.Instance.LastScene = Application.loadedLevelName;
		iTween.ShakePosition(btn.gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0), "time", 0.5f));
			
		FbDebug.Warn("**** CLICK USER IS LOGGED: " + FB.IsLoggedIn);
		
		if(!FB.IsLoggedIn)
        {
			// Asks for these permissions; LoginCallback continues from here.
			FB.Login("email,basic_info,publish_actions", LoginCallback);
		}
		else
		{
			PostOnFB();
		}
	}
	
	// ---------------------------
	void OnDestroy () 
	{
		fbBtn.Click -= HandleClick;
		
		rootRef.menuRef.UIMainClick -= HandleUIMainClick;
		rootRef.gameModesRef.UIBack -= HandleUIBack;
		rootRef.settingsRef.UIBack -= HandleUIBack;
		rootRef.helpRef.UIBack -= HandleUIBack;
	}
}
