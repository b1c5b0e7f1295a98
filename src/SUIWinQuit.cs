/*
 * Asks the player to confirm quitting. Ok resets the level, hides the box and loads the main menu
 * after the fade-in completes. Cancel resumes the game and hides the box.
 */
using UnityEngine;




public class SUIWinQuit : MonoBehaviour
{
    public SUIMsgBoxWin msgBoxRef;

    public Button2D btnOk, btnCancel;
    public Label2D txt;

    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    void Start()
    {
        btnOk.Click += HandleClick;
        btnCancel.Click += HandleClick;
    }



    void HandleClick(Button2D btn)
    {
        // Branches on a substring of the button's name, so a button named with neither "ok" nor
        // "cancel" does nothing.
        if (btn.name.Contains("ok"))
        {
            LevelManager.Instance.Reset();
            FadeScreen.Instance.FadeIn();
            FadeScreen.Instance.FadeComplete += HandleFadeComplete;
            
            msgBoxRef.HideWithMotion();
           
        }
        else if (btn.name.Contains("cancel"))
        {
            LevelManager.Instance.ResumeGame();
            msgBoxRef.HideWithMotion();
           
        }
    }

    void HandleFadeComplete()
    {
        // Detaches before loading, so one confirmation loads the scene once.
        FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
        DataStorage.Instance.LoadScene("2_main_menu");
    }


    void OnDestroy()
    {
        btnOk.Click -= HandleClick;
        btnCancel.Click -= HandleClick;
    }


}
