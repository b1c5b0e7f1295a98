/*
 * Shows gold, rock and wood counts in a top bar and keeps them current through DataStorage's
 * ResourcesChanged event, which Start subscribes and OnDestroy removes. Each enable waits 0.1
 * seconds, then pushes all three current values through the same handler and slides the bar in
 * from above. In story mode, while DataManager's Bastion is under 20, each label shows the count
 * against the next level's target; otherwise it shows the count alone.
 */
using UnityEngine;
using System.Collections;

public class SUIResources : SUI
{
  // Root
  public SUIRoot rootRef;
  //
  public Label2D goldRef;
  public Label2D rockRef;
  public Label2D woodRef;

  void OnEnable()
  {
    StartCoroutine("Init");
  }

  void Start()
  {
    DataStorage.Instance.ResourcesChanged += HandleResourcesChanged;

    visiblePosition = StartPosition3D;

    // The hidden position lies the bar's height plus 50 pixels, converted to units, above the
    // start. For example, a 100-high bar at 100 pixels per unit is lifted by 1.5.
    hiddenPosition = new Vector3(StartPosition3D.x, StartPosition3D.y + (Height + 50f) / pixelsPerUnit, StartPosition3D.z);

    Hide();
  }

  IEnumerator Init()
  {
    // The short delay lets the bar's Start set its positions before the first show.
    yield return new WaitForSeconds(0.1f);
    
    HandleResourcesChanged(DataStorage.ResourceType.Gold, DataStorage.Instance.Gold);
    HandleResourcesChanged(DataStorage.ResourceType.Rock, DataStorage.Instance.Rock);
    HandleResourcesChanged(DataStorage.ResourceType.Wood, DataStorage.Instance.Wood);
    ShowWithMotion ();
  }

  void HandleResourcesChanged(DataStorage.ResourceType type, int val)
  {
    if ((LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
      && (DataManager.Instance.Bastion < 20))
    {
      switch (type)
      {
        case DataStorage.ResourceType.Gold:
          // Produces text such as "120  /  300", with two spaces on each side of the slash.
          goldRef.Text = string.Empty 
                          + val 
                          + "  /  "
                          + DataStorage.Instance.NextLevel.resource.gold;
          break;
        case DataStorage.ResourceType.Rock:
          rockRef.Text = string.Empty 
                          + val 
                          + "  /  "
                          + DataStorage.Instance.NextLevel.resource.rock;
          break;
        case DataStorage.ResourceType.Wood:
          woodRef.Text = string.Empty 
                          + val 
                          + "  /  "
                          + DataStorage.Instance.NextLevel.resource.wood;
          break;
      }
    }
    else
    {
      switch (type)
      {
        case DataStorage.ResourceType.Gold:
          goldRef.Text = string.Empty + val;
          break;
        case DataStorage.ResourceType.Rock:
          rockRef.Text = string.Empty + val;
          break;
        case DataStorage.ResourceType.Wood:
          woodRef.Text = string.Empty + val;
          break;
      }
    }
  }

  // -------------------------------------------------------------- destroy -----
  // Destroys this instance.
  void OnDestroy()
  {
    DataStorage.Instance.ResourcesChanged -= HandleResourcesChanged;
  }
}
