using UnityEngine;

/// <summary>
/// Bar of tower buttons. It shows only the types this level allows and centres them.
/// </summary>
public class SUITowers : SUI 
{
  // Root
  public SUIRoot rootRef;

  // TowerButtons
  public SUITower[] towers;
  // Available towers
  public DataStorage.TowerType[] types;

  // An event is a message to the outside world when something happens
  public event hideTowers HideTowers;

  // A delegate is a blue print how event will look
  public delegate void hideTowers ();

  void Start ()
  {
    visiblePosition = StartPosition3D;

    hiddenPosition = new Vector3(
                                StartPosition3D.x, 
                                -(Height + 75f) / pixelsPerUnit, 
                                StartPosition3D.z
                              );
    
    // Subscriptions
    DataStorage.Instance.SelectionCell += HandleSelectionCell;

    // The allowed types come from the level, replacing the Inspector value.
    types = LevelManager.Instance.towers;

    base.Hide ();
  }

  void HandleSelectionCell (TDCell cell)
  {
    // The bar opens on a cell selection when it is hidden or sliding away: isVisible settles only
    // when a tween completes, so it equals inTransition then. Selections while the bar shows or
    // slides in from hidden do not restart the tween.
    if (cell != null && isVisible == inTransition)
    {
      for (int i = 0; i < towers.Length; ++i)
      {
        towers[i].Enable = true;
      }
      
      iTween.Stop(gameObject);
      ShowWithMotion ();
    }

    // When the selection is cleared, any running tween is stopped and the buttons are disabled
    // before the bar slides away.
    if (cell == null && isVisible)
    {
      if (inTransition)
      {
        iTween.Stop(gameObject);
      }

      for (int i = 0; i < towers.Length; ++i)
      {
        towers[i].Enable = false;
      }
      
      HideWithMotion ();
    }
  }

  public void ShowWithMotion ()
  {
    base.ShowWithMotion ();
    // Hide All
    for (int i = 0; i < towers.Length; ++i)
    {
      towers[i].Active = false;
    }
    // Show the available ones
    for (int i = 0; i < towers.Length; ++i)
    {
      for (int k = 0; k < types.Length; ++k)
      {
        // Buttons are spaced 3.6 apart in the order of the types list. With an even count of 4, x
        // runs -5.4, -1.8, 1.8, 5.4. With an odd count of 3, x runs -3.6, 0, 3.6. Integer division
        // rounds down half the count.
        if (towers[i].towerType == types[k])
        {
          towers[i].Active = true;
          
          // Dynamically adjust the position of the towers to have them centered
          if (types.Length % 2 == 0)
          {
            towers[i].transform.localPosition 
              = new Vector3((-3.6f * types.Length / 2f + 1.8f) + 3.6f * k, towers[i].transform.localPosition.y, 0);
          }
          else
          {
            towers[i].transform.localPosition 
              = new Vector3((-3.6f * (types.Length / 2)) + 3.6f * k, towers[i].transform.localPosition.y, 0);
          }
        }
      }
    }
  }

  /// <summary>
  /// Hiding tells the listeners first, so the cost popup hides along with the bar.
  /// </summary>
  public void HideWithMotion ()
  {
    // Throw a msg to the outside world that everything is being hidden
    if (HideTowers != null)
      HideTowers();

    base.HideWithMotion ();
  }

  public new void Hide ()
  {
    // Throw a msg to the outside world that everything is being hidden
    if (HideTowers != null)
      HideTowers ();

    base.Hide ();
  }

  void CompleteShow ()
  {
    for (int i = 0; i < towers.Length; ++i)
    {
      towers[i].Enable = true;
    }
    base.CompleteShow ();
  }

  // -------------------------------------------------------- destroy -----
  // Destroys this instance.
  void OnDestroy()
  {
    // UnSubscriptions
    DataStorage.Instance.SelectionCell -= HandleSelectionCell;
  }
}
