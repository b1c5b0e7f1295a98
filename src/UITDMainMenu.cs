/*
 * Runs the main menu: a fingerprint button and four menu buttons (play, settings, help, quit). On
 * enable, ShowButtons hides the black screen and raises the fingerprint from below. On the first
 * visit the other four stay hidden until the fingerprint is tapped; one second after that tap
 * btnsVisible is set, and later visits fly them out at once. Clicks are hooked only in
 * CompleteBtnTrans, when a button's tween ends, and HideButtons unhooks them all, so buttons
 * cannot be pressed while moving. Each menu action opens another screen, sends every button below
 * the screen and turns this menu off; Quit fades and exits.
 */
using UnityEngine;
using System.Collections;

public class UITDMainMenu : UITDParent 
{
    public delegate void uiMainClick(UITDButton btn);
    public event uiMainClick UIMainClick;

    public delegate void fingerTouch();
    public event fingerTouch FingerTouch;

    public UITDRoot rootRef;

    // The buttons shown on screen. 
    public UITDButton fingerBtn;
    public UITDButton playBtn;
    public UITDButton settingsBtn;
    public UITDButton helpBtn;
    public UITDButton quitBtn;

    private UITDButton[] btns;

    /// <summary>
    /// One slot for each button after the fingerprint: btns[i] uses initBtnPos[i - 1].
    /// </summary>
    private Vector3[] initBtnPos = new Vector3[4];

    private bool btnsVisible = false;

    //------------------------------------------------
    void Awake()
    {
        base.Awake();

        // The fingerprint must stay at index 0, since every loop over the other buttons starts at
        // 1.
        btns = new UITDButton[]{ fingerBtn, playBtn, settingsBtn, helpBtn, quitBtn};
    }

    //------------------------------------------------
    void Start()
    {
        base.Start();

        // OnEnable runs before Start, but ShowButtons first waits 0.1 s, so the layout positions
        // are captured here before any button is moved to the fingerprint's spot.
        for (int i = 1; i < btns.Length; i++)
        {
            initBtnPos[i - 1] = btns[i].transform.localPosition; // Sets initial positions.
        }
    }

    //------------------------------------------------
    void OnEnable()
    {
        StartCoroutine("ShowButtons");
    }

    //------------------------------------------------
    IEnumerator ShowButtons()
    {
        yield return new WaitForSeconds(0.1f);
        rootRef.blackScreenRef.Active = false;

        // Starts the fingerprint just below the screen.
        fingerBtn.transform.localPosition = new Vector3(fingerBtn.transform.localPosition.x, -fingerBtn.itemHeight, fingerBtn.transform.localPosition.z); // Sets location to move pop the button up from.

        iTween.MoveTo(fingerBtn.gameObject, iTween.Hash("delay", 0.2f,
                                                        "position", fingerBtn.InitPosition,
                                                        "time", 1f,
                                                        "easetype", iTween.EaseType.easeOutBack,
                                                        "islocal", true,
                                                        "oncomplete", "CompleteBtnTrans",
                                                        "oncompleteparams", fingerBtn,
                                                        "oncompletetarget", this.gameObject));

		// This loop animates each button except for the fingerprint.
        for (int i = 0; i < btns.Length; i++)
        {
            if (i > 0){
				// On the first visit the menu buttons stay hidden until the fingerprint is tapped.
				if(!btnsVisible)
				{
					btns[i].Active = false;
				}
				else
				{
					btns[i].Active = true;
					btns[i].transform.localPosition = fingerBtn.transform.localPosition; // Sets location to move the button up from.
	
	                // The delays stagger the fly-out: play 0 s, settings 0.25 s, help 0.5 s, quit
	                // 0.75 s.
	                iTween.MoveTo(btns[i].gameObject, iTween.Hash("delay", 0.25f * (i - 1),
	                                                              "position", initBtnPos[i -1],
	                                                              "time", 0.5f,
	                                                              "easetype", iTween.EaseType.easeOutBack,
	                                                              "islocal", true,
	                                                              "oncomplete", "CompleteBtnTrans",
	                                                              "oncompleteparams", btns[i],
	                                                              "oncompletetarget", this.gameObject));
				}
			}
        }

        // On later visits, listeners are told the fingerprint was touched, just as on a tap.
        if (btnsVisible && FingerTouch != null) FingerTouch(); // Runs delegate.
    }

	// Handles clicks on the menu buttons.
    void HandleClick(UITDButton btn)
    {
        switch (btn.type)
        {
            case UITDButton.Type.FingerPrint:
				if (FingerTouch != null) FingerTouch();
                for (int i = 1; i < btns.Length; i++)
                {
					// Until btnsVisible is set, a tap sends the buttons out from the fingerprint;
					// after that, the same tap only shakes them in turn.
					if(!btnsVisible){
	                    btns[i].Active = true;
	                    btns[i].transform.localPosition = fingerBtn.transform.localPosition;
	
	                    iTween.MoveTo(btns[i].gameObject, iTween.Hash("delay", 0.25f * (i - 1),
	                                                                  "position", initBtnPos[i - 1],
	                                                                  "time", 0.5f,
	                                                                  "easetype", iTween.EaseType.easeOutBack,
	                                                                  "islocal", true,
	                                                                  "oncomplete", "CompleteBtnTrans",
	                                                                  "oncompleteparams", btns[i],
	                                                                  "oncompletetarget", this.gameObject));
					}else{
						iTween.ShakePosition(btns[i].gameObject, iTween.Hash("delay", 0.25f * (i - 1),
	                                                    				 "amount", new Vector3(0.01f, 0.01f, 0f),
	                                                    				 "time", 0.5f));
					}
                }

                // Every fingerprint tap starts another one-second timer.
                StartCoroutine("CoAllBtnsVisible");
                break;
            case UITDButton.Type.NewGame:
                rootRef.gameModesRef.Active = true;

                StartCoroutine("HideButtons");
                if (UIMainClick != null) UIMainClick(btn);
                break;
            case UITDButton.Type.Options:
                rootRef.settingsRef.Active = true;
                // Help's Hide reactivates volumeRef, so the volume screen is hidden here for
                // settings.
                rootRef.volumeRef.Hide();
                StartCoroutine("HideButtons");
                if (UIMainClick != null) UIMainClick(btn);
                break;
            case UITDButton.Type.Info:
                StartCoroutine("HideButtons");
                rootRef.helpRef.Active = true;
                if (UIMainClick != null) UIMainClick(btn);
                break;
            case UITDButton.Type.Quit:
                StartCoroutine("HideButtons");
                // Once the 1 s fade finishes, HandleFadeComplete quits the application.
                FadeScreen.Instance.FadeComplete += new FadeScreen.fadeComplete(HandleFadeComplete);
                FadeScreen.Instance.FadeIn(1f);
                break;
        }
    }

	// Exit game.
    void HandleFadeComplete()
    {
        Application.Quit();
    }

	// Animates buttons off screen and turns itself off.
    IEnumerator HideButtons()
    {
        // All handlers are removed first, so nothing responds during the 0.5 s exit.
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].Click -= HandleClick;
        }

        // Every button is sent to this point below the fingerprint, keeping its x and z.
        Vector3 underScreenPos = new Vector3(fingerBtn.transform.localPosition.x, -fingerBtn.itemHeight, fingerBtn.transform.localPosition.z);
        iTween.MoveTo(fingerBtn.gameObject, iTween.Hash("position", underScreenPos,
                                                        "time", 0.5f,
                                                        "easetype", iTween.EaseType.easeInBack,
                                                        "islocal", true));

        for (int i = 1; i < btns.Length; i++)
        {
            iTween.MoveTo(btns[i].gameObject, iTween.Hash("position", underScreenPos,
                                                          "time", 0.5f,
                                                          "easetype", iTween.EaseType.easeInBack,
                                                          "islocal", true));
        }

        yield return new WaitForSeconds(0.5f);
        // Runs after the 0.5 s tweens, so the menu switches off once the buttons are gone.
        Active = false;
    }

	// Sets callback for other buttons.
    void CompleteBtnTrans(UITDButton btn)
    {
        // Each finished show tween adds one handler, and HideButtons removes one per button.
        btn.Click += new UITDButton.click(HandleClick);
    }

	// Marks all buttons as visible after a delay.
    IEnumerator CoAllBtnsVisible()
    {
        yield return new WaitForSeconds(1f);
        btnsVisible = true;
    }
}
