/*
 * Drives a modal box with three windows: buy, quit and plain message. Each setter switches the
 * other windows off and slides the box in. Warning also pauses the game.
 */
using UnityEngine;

public class SUIMsgBoxWin : SUI
{
  // Root
  public SUIRoot rootRef;

  public SUIWinBuy buyRef;
  public SUIWinQuit quitRef;
  public SUIWinMsg msgRef;

  void Start ()
  {
    visiblePosition = StartPosition3D;

    // The sum of screen height and half the box height, divided by pixelsPerUnit, parks the box
    // just above the top edge. For example, 800, a 200-high box and 100 pixels per unit give y =
    // 9.
    hiddenPosition = new Vector3(
                                  StartPosition3D.x, 
                                  (Camera2D.Instance.Screen2D.Height + Height / 2f) / pixelsPerUnit, 
                                  StartPosition3D.z
                                  );
    Hide ();
  }

  public string Warning
  {
    set
    {
      buyRef.Active = false;
      quitRef.Active = false;
      
      msgRef.Message = value;
      ShowWithMotion();
      LevelManager.Instance.PauseGame();
    }
  }

  public string Message
  {
    set
    {
      buyRef.Active = false;
      msgRef.Active = false;
      quitRef.Active = true;

      quitRef.txt.LengthMax = 30;
      quitRef.txt.Text = value;
      ShowWithMotion();
    }
  }

  public bool ShowBuyWin
  {
    get
    {
      return buyRef.gameObject.activeSelf;
    }
    set
    {
      buyRef.Active = true;
      msgRef.Active = false;
      quitRef.Active = false;
      ShowWithMotion();
    }
  }
}
