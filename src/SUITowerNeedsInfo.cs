/*
 * Shows a small card with the gold, rock and wood cost of the tower button clicked last, sliding
 * it up from below onto that button. Start subscribes to each button's selection event and to the
 * tower bar's HideTowers event. Each selection increments that button's ClickCount, and a click on
 * a different button resets the previous one to zero; hiding resets it as well. Together with
 * SUITower, which builds once the count reaches 2, this means a build takes repeated clicks on one
 * button while the card stays up.
 */
using UnityEngine;
using System.Collections;

public class SUITowerNeedsInfo : SUI
{
  // Root
  public SUIRoot rootRef;

  public Label2D gold;
  public Label2D rock;
  public Label2D wood;
  public GameObject2D sprite;

  SUITower lastTower;

  void OnEnable()
  {
    StartCoroutine("Init");
  }

  void Start ()
  {
    rootRef.towersRef.HideTowers += HandleHideTowers;

    foreach (SUITower tower in rootRef.towersRef.towers)
    {
      tower.SelectedTowerSUI += HandleSelectedTowerSUI;
    }

    Hide ();
  }

  IEnumerator Init()
  {
    yield return new WaitForSeconds(0.1f);

    // Restores the default colours, clearing red highlights left by a failed build attempt.
    gold.TextColor = gold.TextColorDefault;
    rock.TextColor = rock.TextColorDefault;
    wood.TextColor = wood.TextColorDefault;
  }

  /// <summary>
  /// HideWithMotion aims below lastTower, so with no button clicked yet the card is placed
  /// off-screen at once.
  /// </summary>
  void HandleHideTowers ()
  {
    if (lastTower != null)
    {
      HideWithMotion ();
    } else
    {
      Hide ();
    }
  }

  void HandleSelectedTowerSUI (SUITower tower)
  {
    // The comparison runs before lastTower is reassigned, so the old button's count is reset
    // rather than the new one's.
    if (lastTower != null && lastTower != tower)
    {
      lastTower.ClickCount = 0;
    }
    
    lastTower = tower;
    
    ++tower.ClickCount;
    
    gold.Text = string.Empty + tower.dataTower.resource.gold;
    rock.Text = string.Empty + tower.dataTower.resource.rock;
    wood.Text = string.Empty + tower.dataTower.resource.wood;

    ShowWithMotion ();
  }

  #region show/hide
  // ---------------------------------------------- show with motion -----
  // Shows the with motion.
  public void ShowWithMotion ()
  {
    Active = true;
    inTransition = true;

    // A card parked below the screen first jumps under the new button's x, so it rises straight up
    // instead of sliding across.
    if (Position.y < 0)
    {
      Position = new Vector2(lastTower.Position.x, -Height);
    }
    
    iTween.MoveTo(gameObject, iTween.Hash(
                                          "position", lastTower.transform.position,
                                          "time", animDuration,
                                          "easetype", iTween.EaseType.easeInBack,
                                          "oncomplete", "CompleteShow",
                                          "oncompletetarget", gameObject
                                          ));
  }
  // -------------------------------------------------------------- show/hide -----
  // Shows this instance.
  public new void Show ()
  {
    visiblePosition = lastTower.transform.position;
    base.Show();
  }
  // -------------------------------------------------------- hide with motion -----
  // Hides the with motion.
  public new void HideWithMotion ()
  {
    // The target mirrors the button's y below the axis, one unit further down. For example, a
    // button at y = 2 sends the card to y = -3.
    hiddenPosition = new Vector3(lastTower.transform.position.x, 
                                 -(lastTower.transform.position.y + 1), 
                                 lastTower.transform.position.z);
    base.HideWithMotion();
  }
  // -------------------------------------------------------------- show/hide -----
  // Hides this instance.
  public new void Hide ()
  {
    if (lastTower != null)
    {
      // Resetting the count means the next click on that button only reopens the card.
      lastTower.ClickCount = 0;
      Position = new Vector2(lastTower.Position.x, -Height);
    }
    else
    {
      // With no button clicked yet, the card parks below the screen at x = 0.
      Position = new Vector2(0, -Height);
    }
    CompleteHide ();
  }
  #endregion
  
  void OnDestroy()
  {
    rootRef.towersRef.HideTowers -= HandleHideTowers;
    foreach (SUITower tower in rootRef.towersRef.towers)
    {
      tower.SelectedTowerSUI -= HandleSelectedTowerSUI;
    }
  }
}
