using UnityEngine;

/*
usage:
create a box collider on the tower to click on it

*/
public class SUITower : Button2D 
{
  // Root
  public SUIRoot rootRef;

  public SoundType soundType;
  /// <summary>
  /// The sound category becomes the object tag, for example "sEffect". None leaves the tag as it
  /// is.
  /// </summary>
  public enum SoundType
  {
    None, Music, Effect, Voice
  }

  public DataStorage.TowerType towerType = DataStorage.TowerType.None;
  public TDTower towerPrefab;
  public AudioClip sound;
  public DataStorage.Tower dataTower;

  /// <summary>
  /// Counted up by SUITowerNeedsInfo on each selection. The tower is built only on the press where
  /// the count is already 2 or more.
  /// </summary>
  public int _clickCount;
  public int ClickCount
  {
    get 
    {
      return _clickCount;
    }
    set 
    {
      _clickCount = value;
    }
  }

  float animDuration = 0.25f;

  // An event is a message to the outside world when something happens
  public event selectedTowerSUI SelectedTowerSUI;

  // A delegate is a blue print how event will look
  public delegate void selectedTowerSUI(SUITower tower);

  void Start()
  {
    // Layer 17 is assigned on start.
    gameObject.layer = 17;
    if (soundType != SoundType.None)
      tag = "s"+soundType.ToString();
  }

  void OnMouseDown()
  {
    iTween.PunchScale (gameObject, iTween.Hash ("amount", Vector3.one * 0.5f, "time", animDuration));

    // The tower data must be loaded before the event fires, because the listener reads
    // dataTower.resource to show the costs.
    GetTowerData ();

    // Throw a message to the outside world that this has been selected
    if (SelectedTowerSUI != null)
    {
      rootRef.needsInfoRef.Active = true;
      SelectedTowerSUI(this);
    }
    
    // The first presses only select the tower and show its costs. Only a press with the count at 2
    // or more goes on to build, and the count is then reset to 0.
    if (_clickCount >= 2)
      _clickCount = 0;
    else
      return;
    
    // HasEnoughResources already subtracts the cost when it returns true, so the cell is checked
    // first: with no cell selected nothing is spent.
    if ((DataStorage.Instance.SelectedCell == null)
      || !HasEnoughResources())
    {
      SoundStorage.Instance.PlayMobile("no_enoght_resources", this.gameObject);
      return;
    }

    SoundStorage.Instance.PlayMobile("click_tower", this.gameObject);

    TDTower tower = GameObject.Instantiate (towerPrefab, 
                                          DataStorage.Instance.SelectedCell.transform.position, 
                                          Quaternion.identity) as TDTower;
    tower.icon = GetComponent<SpriteRenderer>();
    tower.Build(DataStorage.Instance.SelectedCell);

    // The cell is marked occupied and the selection is cleared, so a further press cannot build on
    // the same spot.
    DataStorage.Instance.SelectedCell.IsEmpty = false;
    DataStorage.Instance.SelectedCell = null;
  }

  void OnDisable()
  {
    // Resetting on disable means a hidden button always starts the selection sequence again.
    _clickCount = 0;
  }

  #region show/hide
  // ------------------------------------------------------ show with motion -----
  // Shows the with motion.
  public void ShowWithMotion ()
  {
    Active = true;
    Enable = false;
    
    iTween.MoveTo(gameObject, iTween.Hash(
                        "position", StartPosition3D,
                        "time", animDuration, 
                        "easetype", iTween.EaseType.easeInBack,
                        "oncomplete", "CompleteShow",
                        "oncompletetarget", gameObject
                        ));
  }
  // ------------------------------------------------------------ show/hide -----
  // Shows this instance.
  public void Show ()
  {
    Position = StartPosition;
    CompleteShow ();
  }
  // ------------------------------------------------ hide with motion......-----
  // Hides the with motion.
  public void HideWithMotion ()
  {
    Enable = false;
    
    // Slides out to the position mirrored across the x axis, the same spot Hide jumps to directly.
    iTween.MoveTo(gameObject, iTween.Hash(
                        "position", new Vector3(StartPosition3D.x, -StartPosition3D.y, StartPosition3D.z),
                        "time", animDuration,
                        "easetype", iTween.EaseType.easeInBack,
                        "oncomplete", "CompleteHide",
                        "oncompletetarget", gameObject
                        ));
  }
  // ------------------------------------------------------------ show/hide -----
  // Hides this instance.
  public void Hide ()
  {
    Position = new Vector2(StartPosition.x, -StartPosition.y);
    CompleteHide ();
  }
  // -------------------------------------------- complete show-hide -----
  // Completes the show.
  void CompleteShow ()
  {
    Active = true;
    Enable = true;
  }
  // Completes the hide.
  void CompleteHide ()
  {
    Active = false;
  }
  #endregion

  // ---------------------------------------- get tower data -----
  // Gets the tower data.
  void GetTowerData ()
  {
    // Any other type leaves dataTower unchanged. Fire maps to TowerFlame.
    switch (towerType)
    {
      case DataStorage.TowerType.Air:
        dataTower = DataStorage.Instance.TowerAir;
        break;
      case DataStorage.TowerType.Arrow:
        dataTower = DataStorage.Instance.TowerArrow;
        break;
      case DataStorage.TowerType.Fire:
        dataTower = DataStorage.Instance.TowerFlame;
        break;
      case DataStorage.TowerType.Ice:
        dataTower = DataStorage.Instance.TowerIce;
        break;
      case DataStorage.TowerType.Sige:
        dataTower = DataStorage.Instance.TowerSige;
        break;
      case DataStorage.TowerType.Water:
        dataTower = DataStorage.Instance.TowerWater;
        break;
    }
  }

  // -------------------------- has enough resources -----
  // Determines whether this instance has enough resources.
  bool HasEnoughResources ()
  {
    if (dataTower.resource.gold <= DataStorage.Instance.Gold
        && dataTower.resource.rock <= DataStorage.Instance.Rock
        && dataTower.resource.wood <= DataStorage.Instance.Wood)
    {
      DataStorage.Instance.Gold -= dataTower.resource.gold;
      DataStorage.Instance.Rock -= dataTower.resource.rock;
      DataStorage.Instance.Wood -= dataTower.resource.wood;
      return true;
    }

    if (dataTower.resource.gold > DataStorage.Instance.Gold)
    {
      rootRef.needsInfoRef.gold.Highlight(Color.red);
    }
    if (dataTower.resource.rock > DataStorage.Instance.Rock)
    {
      rootRef.needsInfoRef.rock.Highlight(Color.red);
    }
    if (dataTower.resource.wood > DataStorage.Instance.Wood)
    {
      rootRef.needsInfoRef.wood.Highlight(Color.red);
    }
    return false;
  }
}
