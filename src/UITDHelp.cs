/*
 * Runs the help screen, which slides in each time it is enabled and slides out on the back button
 * or Escape. Start parks the back button below the screen and the slide one screen width to the
 * right. On enable, Show waits briefly, fades in the black screen, raises the back button, hooks
 * its click and fills ten info labels with localized text. Hide stops any pending Show, sends the
 * button back down, animates the slide out, unhooks the click and fades out. After half a second
 * it reactivates the menu and volume screens and turns itself off.
 */
using UnityEngine;
using System.Collections;

public class UITDHelp : UITDParent 
{
    public delegate void uiBack();
    public event uiBack UIBack;
	
    public UITDRoot rootRef; 
    public UITDSlide slide;
    public UITDButton backBtn;

    //------------------------------------------------
    void OnEnable()
    {
        StartCoroutine("Show");
    }

    //------------------------------------------------
    void Start()
    {
        // Centred horizontally with its top at the bottom edge (y = -itemHeight), so Show's tween
        // raises it into view.
        backBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight, backBtn.transform.localPosition.z);
        slide.transform.localPosition = new Vector3(Screen.width, 0f, 0f);
    }

    //------------------------------------------------
    IEnumerator Show()
    {
        yield return new WaitForSeconds(0.1f);
        rootRef.blackScreenRef.FadeIn();

        iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", backBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        // The handler is added in Show and removed in Hide, so each completed Show needs a
        // matching Hide.
        backBtn.Click += new UITDButton.click(HandleClick);



        // Entry i goes to slide.infoBtns[i], so this order must follow the order of the buttons on
        // the slide.
        string[] infoTexts = { Messages.Instance.info_SEASONS, Messages.Instance.info_LEVELS, Messages.Instance.info_VOLUME, Messages.Instance.info_QUALITY,

            Messages.Instance.info_ARROW_TOWER, Messages.Instance.info_SIGE_TOWER, Messages.Instance.info_WATER_TOWER, Messages.Instance.info_ICE_TOWER, Messages.Instance.info_FLAME_TOWER, Messages.Instance.info_AIR_TOWER
        };
        
        // The count is fixed at 10 to match the ten strings in infoTexts; slide.infoBtns needs at
        // least ten entries.
        for (int i = 0; i < 10; i++)
        {
            // Each info button needs a child named "txt" that carries a Label2D.
            Label2D label = slide.infoBtns[i].gameObject.transform.FindChild("txt").GetComponent<Label2D>();
            label.LengthMax = 30;
            label.Text = infoTexts[i];
        }

    }

    //------------------------------------------------
    void HandleClick(UITDButton btn)
    {
        switch (btn.type)
        {
            case UITDButton.Type.Back:
                // UIBack is raised before Hide starts; the Escape path in Update goes straight to
                // Hide and does not raise it.
                if (UIBack != null) UIBack();
                StartCoroutine("Hide");
                break;
        }
    }

    //------------------------------------------------
    IEnumerator Hide()
    {
        // A Show still waiting would hook the back button after this Hide has unhooked it.
        StopCoroutine("Show");
        // Same off-screen spot that Start uses, keeping the button's current z.
        Vector3 underScreen = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight, backBtn.transform.localPosition.z);
        iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", underScreen, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        slide.AnimateOut();
        backBtn.Click -= HandleClick;
        rootRef.blackScreenRef.FadeOut();
        // The wait matches the 0.5 s tween, so the menu comes back once the button has left.
        yield return new WaitForSeconds(0.5f);
        rootRef.menuRef.Active = true;
        rootRef.volumeRef.Active = true;
        Active = false;
    }

    //------------------------------------------------
    void OnDisable()
    {

    }

    //------------------------------------------------
    void Update()
    {
        // Escape starts the same exit as the back button.
        if (Input.GetKeyDown(KeyCode.Escape)) 
            StartCoroutine("Hide");
    }
}
