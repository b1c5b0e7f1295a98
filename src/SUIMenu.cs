/*
 * Shows a side menu with a quit and a speed-up button, sliding it in 0.1 seconds after each
 * enable. Start sets the hidden position at x = -Width and hides the panel. Both buttons share one
 * click handler that picks the action from the button's object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SUIMenu : SUI 
{
  // Root
  public SUIRoot rootRef;
  // Buttons
  public Button2D btnQuit;
  public Button2D btnSpeedUp;
  public Button2D btnFb;

	void OnEnable ()
  {
    StartCoroutine("Init");
  }

  void Start ()
  {
    visiblePosition = StartPosition3D;
    hiddenPosition = new Vector3(-Width, StartPosition3D.y, StartPosition3D.z);

    // Subscriptions
    btnQuit.Click += HandleClick;
    btnSpeedUp.Click += HandleClick;

    Hide ();
  }

  void HandleClick (Button2D btn)
  {
    SoundStorage.Instance.PlayMobile("pick_up", btn.gameObject);
    // Quit
    if (btn.name.Contains("quit"))
    {
      DataManager.Instance.SaveDataToExtern();
      // Setting Message opens the message box's quit window and slides it in.
      rootRef.msgBoxRef.Message = Messages.Instance.msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT;
      LevelManager.Instance.PauseGame();
    }
    // SpeedUp
    else if (btn.name.Contains("speed"))
    {
      // Enable doubles as the speed state: true runs at normal speed, false at triple. The
      // collider is forced on either way, so the button keeps taking clicks.
      btn.Enable = !btn.Enable;
      btn.collider2D.enabled = true;
      if (btn.Enable)
        Time.timeScale = 1.0f;
      else
        Time.timeScale = 3.0f;
    }
  }
	
  IEnumerator Init ()
  {
    yield return new WaitForSeconds(0.1f);
    ShowWithMotion ();
  }

  // ------------------------------------------------------------- destroy -----
  // Destroys this instance.
  void OnDestroy()
  {
    // UnSubscriptions
    btnQuit.Click -= HandleClick;
    btnSpeedUp.Click -= HandleClick;
  }
}
