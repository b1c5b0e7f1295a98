/*
 * Game-mode menu with Back, Story and Survival buttons. Enabling it requests an ad load. After a
 * short delay it fades in the black screen, slides the three buttons up from below the screen and
 * only then subscribes to their clicks. Back and Story slide the buttons away and deactivate the
 * panel. Survival loads a random survival scene, or turns itself into a Buy button when the game
 * is not purchased. Buy starts the store service and listens for purchase, cancel and error
 * events. A successful purchase is saved and survival starts, while a cancel or an error runs Init
 * again to bring the buttons back.
 */
using UnityEngine;
using System.Collections;

public class UITDGameModes : UITDParent {

	public UITDRoot rootRef;
	
	public UITDButton backBtn;
	public UITDButton storyBtn;
	public UITDButton survivalBtn;
	
	public UITDVolume volumeBtn;
	public delegate void uiBack();
	public event uiBack UIBack;
	
	// Use this for initialization
	void OnEnable ()
	{
		StartCoroutine(Init(0.1f));
		
		AdMob.Instance.LoadAd();
	}
	
	// -----------------------
	void Start () 
	{
	
		// Start runs after OnEnable, but Init waits at least 0.1 s before activating the buttons,
		// so these deactivations come first.
		backBtn.Active = false;
		storyBtn.Active = false;
		survivalBtn.Active = false;
		
		base.Start();

	}
	
	
	// -----------------------------------
	void HandleClick (UITDButton btn)
	{
		switch (btn.type) 
		{
			case UITDButton.Type.Back:
				// Listeners such as the Facebook panel are told before the buttons slide away.
				if(UIBack != null)
				{
					UIBack();
				}
				StartCoroutine("Hide");
				rootRef.blackScreenRef.FadeOut();
				rootRef.menuRef.Active = true;
				break;
			case UITDButton.Type.Story:
				rootRef.seasonsRef.Active = true;
				StartCoroutine("Hide");
				break;
			case UITDButton.Type.Survival:
				StartCoroutine(Survival(btn));
				
				break;
			// Reached when a Survival button has been turned into Buy.
			case UITDButton.Type.Buy:
				// Uses HideKeepActive rather than Hide, which ends with Active = false, so the
				// panel stays active during the purchase.
				HideKeepActive();
				StartCoroutine("Buy");
				break;
		}
	}
	
	// ---------------------------------------------------
	private IEnumerator HandleFadeComplete()
	{
		yield return new WaitForSeconds(1);
		
		// Random.Range with int arguments excludes the maximum, so this picks one of four scenes,
		// numbered 0 to 3. The one-second wait lets the fade play first.
		DataStorage.Instance.LoadScene("4_survival_season_" + Random.Range(0, 4));
	}

	// ----------------------------------------------
	private IEnumerator Init(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		rootRef.blackScreenRef.FadeIn();
		
		// Parks each button at the horizontal centre, one item height below the bottom edge, so it
		// can slide up.
		backBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight);
		storyBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -storyBtn.itemHeight);
		survivalBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -survivalBtn.itemHeight);
		
		backBtn.Active = true;
		storyBtn.Active = true;
		survivalBtn.Active = true;
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", backBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(storyBtn.gameObject, iTween.Hash("position", storyBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(survivalBtn.gameObject, iTween.Hash("position", survivalBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		
		// Clicks are subscribed only after the 0.5 s slide, so taps during the animation are
		// ignored.
		yield return new WaitForSeconds(0.5f);
		
		backBtn.Click += HandleClick;
		storyBtn.Click += HandleClick;
		survivalBtn.Click += HandleClick;
		
		volumeBtn.Active = true;
	}
	
	// -----------------------------------
	private IEnumerator Survival(UITDButton btn)
	{
		// Yields once before checking the purchase flag.
		yield return new WaitForSeconds(0);
		
		if(!DataManager.Instance.IsPurchase)
		{
			// The collider is turned on again and all sprites are swapped. Setting type to Buy
			// sends the next click to Buy, and anim None means no shake turns the collider off.
			btn.collider.enabled = true;
			btn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "buy_button";
			btn.GetComponent<UIImageButton>().normalSprite = "buy_button";
			btn.GetComponent<UIImageButton>().hoverSprite = "buy_button";
			btn.GetComponent<UIImageButton>().pressedSprite = "buy_button";
			btn.type = UITDButton.Type.Buy;
			btn.anim = UITDButton.Anim.None;
		}
		else
		{
			FadeScreen.Instance.FadeIn();
			StartCoroutine("HandleFadeComplete");
		}
	}

	// -------------------------
	private IEnumerator Buy()
	{
		// The service is started and the three handlers are subscribed before the 0.25 s wait and
		// the purchase request, so events from the request are caught.
		Soomla.StoreController.StartIabServiceInBg();
		Soomla.Events.OnMarketPurchaseCancelled 		+= HandleMarketPurchaseCancelled;
		Soomla.Events.OnItemPurchased 					+= HandleItemPurchased;
		Soomla.Events.OnUnexpectedErrorInStore			+= HandleUnexpectedErrorInStore;
		
		yield return new WaitForSeconds(0.25f);
		
		Soomla.StoreController.BuyMarketItem("tol_game");
	}
	// -------------------------------
	private void HandleUnexpectedErrorInStore(string msg)
	{
		Soomla.Events.OnMarketPurchaseCancelled 	-= HandleMarketPurchaseCancelled;
		Soomla.Events.OnItemPurchased 				-= HandleItemPurchased;
		Soomla.Events.OnUnexpectedErrorInStore		-= HandleUnexpectedErrorInStore;

		// Shows the warning, then brings the buttons back after 3.5 s.
		rootRef.warningRef.Show("An error has occurred. Check your internet connection.");
		StartCoroutine(Init(3.5f));
	}
	
	// -------------------------------
	private void HandleMarketPurchaseCancelled(Soomla.PurchasableVirtualItem pvi)
	{
		Debug.LogWarning("cancelled item: " + pvi);
		
		Soomla.Events.OnMarketPurchaseCancelled 	-= HandleMarketPurchaseCancelled;
		Soomla.Events.OnUnexpectedErrorInStore		-= HandleUnexpectedErrorInStore;
		
		StartCoroutine(Init(0.1f));
	}
	
	// -------------------------------
	private void HandleItemPurchased(Soomla.PurchasableVirtualItem pvi)
	{
		Debug.LogWarning("purchased item: " + pvi);
		
		Soomla.Events.OnItemPurchased 				-= HandleItemPurchased;
		Soomla.Events.OnUnexpectedErrorInStore		-= HandleUnexpectedErrorInStore;
		
		FadeScreen.Instance.FadeIn();
		// The flag is set and saved, so later Survival clicks skip the buy path.
		DataManager.Instance.IsPurchase = true;
		DataManager.Instance.SaveDataToExtern();
		
		StartCoroutine("HandleFadeComplete");

	}
	
	// --------------------------
	private IEnumerator Hide()
	{
		// Unsubscribes first, so clicks during the slide-out do nothing.
		backBtn.Click -= HandleClick;
		storyBtn.Click -= HandleClick;
		survivalBtn.Click -= HandleClick;
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -backBtn.itemHeight), "time", 0.5f, "islocal", true));
		iTween.MoveTo(storyBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -storyBtn.itemHeight), "time", 0.5f, "islocal", true));
		iTween.MoveTo(survivalBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -survivalBtn.itemHeight), "time", 0.5f, "islocal", true));
		
		yield return new WaitForSeconds(0.5f);
		
		Active = false;
	}

	// -------------------------
	private void HideKeepActive()
	{
		backBtn.Click -= HandleClick;
		storyBtn.Click -= HandleClick;
		survivalBtn.Click -= HandleClick;
		
		// The volume button is hidden only here; Init shows it again.
		volumeBtn.Hide();
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -backBtn.itemHeight), "time", 0.5f, "islocal", true));
		iTween.MoveTo(storyBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -storyBtn.itemHeight), "time", 0.5f, "islocal", true));
		iTween.MoveTo(survivalBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -survivalBtn.itemHeight), "time", 0.5f, "islocal", true));
	}
	void OnDisable()
	{
		// The store service is stopped whenever the panel is disabled.
		Soomla.StoreController.StopIabServiceInBg();
	}
}
