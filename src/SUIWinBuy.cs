/*
 * Shows a purchase prompt with ok and quit buttons. Ok starts the store's background billing
 * service, attaches store event handlers and then requests the market item. Those handlers end the
 * flow in one of three ways: an error message on the label, a fade back to the main menu, or
 * saving the purchase and advancing. Quit resets the level and fades to the main menu. The billing
 * service is stopped whenever this object is disabled.
 */
using UnityEngine;
using Soomla;


public class SUIWinBuy : MonoBehaviour
{
    public SUIMsgBoxWin msgBoxRef;

    public Button2D btnQuit, btnOk;
    public Label2D txtDescription;

    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }


    public string Text { get { return txtDescription.Text; } set { txtDescription.Text = value; } }

    void Start()
    {
        btnOk.Click += HandleClick;
        btnQuit.Click += HandleClick;

        txtDescription.LengthMax = 35;
        txtDescription.Text = Messages.Instance.msg_BUY;
    }


    void HandleClick(Button2D btn)
    {
        // Buttons are told apart by a substring of their GameObject name, so a name lacking "ok"
        // or "quit" matches neither branch, and a name containing both takes the ok branch.
        if (btn.name.Contains("ok"))
        {
            LevelManager.Instance.Reset();
            // Ok is disabled before the request starts and is never re-enabled here, so a repeated
            // click cannot start a second Buy.
            btn.Enable = false;
            // Started by string name, so the coroutine must keep the name Buy.
            StartCoroutine("Buy");
           
        }
        else if (btn.name.Contains("quit"))
        {
            LevelManager.Instance.Reset();
            msgBoxRef.HideWithMotion();
            FadeScreen.Instance.FadeIn();
            // HandleFadeComplete loads the main menu once the fade-in finishes.
            FadeScreen.Instance.FadeComplete += HandleFadeComplete;
        }
        
    }

    System.Collections.IEnumerator Buy()
    {
        StoreController.StartIabServiceInBg();

        // Handlers are attached before the request, and the item is requested only after a 0.25 s
        // wait.
        Events.OnMarketPurchaseCancelled += HandleMarketPurchaseCancelled;
        Events.OnItemPurchased += HandleItemPurchased;
        Events.OnUnexpectedErrorInStore += HandleUnexpectedErrorInStore;

        yield return new WaitForSeconds(0.25f);
        StoreController.BuyMarketItem("tol_game");
    }


    void HandleUnexpectedErrorInStore(string msg)
    {
        Debug.LogWarning("error buy: " + msg);

        // All three store handlers are removed, so later store events leave this window alone; the
        // ok button stays disabled.
        Events.OnMarketPurchaseCancelled -= HandleMarketPurchaseCancelled;
        Events.OnItemPurchased -= HandleItemPurchased;
        Events.OnUnexpectedErrorInStore -= HandleUnexpectedErrorInStore;

        txtDescription.Text = Messages.Instance.msg_ERR_PURCHASE;
        
    }


    void HandleMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        Debug.LogWarning("cancelled item: " + pvi);

        Events.OnMarketPurchaseCancelled -= HandleMarketPurchaseCancelled;
        Events.OnUnexpectedErrorInStore -= HandleUnexpectedErrorInStore;

        // On cancel, the game resumes and the current wave is destroyed, then the main menu loads
        // when the one-second fade completes.
        FadeScreen.Instance.FadeIn(1f);
        LevelManager.Instance.ResumeGame();
        LevelManager.Instance.wavesRef.DestroyWave();
        
        FadeScreen.Instance.FadeComplete += HandleFadeComplete;
        
    }

    void HandleItemPurchased(PurchasableVirtualItem pvi)
    {
        Debug.LogWarning("purchased item: " + pvi);

        Events.OnItemPurchased -= HandleItemPurchased;
        Events.OnUnexpectedErrorInStore -= HandleUnexpectedErrorInStore;

		// The purchase flag is set and saved before advancing.
		DataManager.Instance.IsPurchase = true;
		DataManager.Instance.SaveDataToExtern();

        // Advance destroys the wave, fades in and calls Advancing after one second.
        StartCoroutine("Advance");
    }


    void HandleFadeComplete()
    {
        // Detaching first makes the scene load run once per subscription.
        FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
        DataStorage.Instance.LoadScene("2_main_menu");
    }


    System.Collections.IEnumerator Advance()
    {
        LevelManager.Instance.wavesRef.DestroyWave();
        FadeScreen.Instance.FadeIn();
        yield return new WaitForSeconds(1f);
        DataStorage.Instance.Advancing();
    }

    void OnDisable()
    {
        // Runs on every deactivation, including Active = false.
        StoreController.StopIabServiceInBg();
    }

    void OnDestroy()
    {
        btnOk.Click -= HandleClick;
        btnQuit.Click -= HandleClick;
    }
}
