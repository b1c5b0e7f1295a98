/*
 * Holds the game's shared state in one lazily created object. That state covers the three resource
 * totals, the current cell, tower or building selection, a table of per-level settings, and the
 * templates for buildings, towers and creeps. UI and level code reach it through Instance and
 * subscribe to its events to learn about selection and resource changes. A level is prepared by
 * calling InitGame, which acts only the first time, and then InitLevelStory or InitLevelSurvival.
 * Those derive starting totals and template costs from the profile kept by DataManager and append
 * to allTowers and allCreeps. Finishing a level goes through SaveProgress or Advancing, which move
 * the profile counters forward, save them and load the next scene.
 */
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

//The DataStorage class is a container for all important data of the game!

public class DataStorage {

    public enum ResourceType{Gold = 0, Rock = 1, Wood = 2, None = 3};
    /// <summary>
    /// TownBuilding uses -1 for None, while the other enums place None right after their last real
    /// value.
    /// </summary>
    public enum TownBuilding{TownHall = 0, StoneMine = 1, LumberMill = 2, WorkShop = 3, None = -1};
    public enum TowerType{Air = 0, Arrow = 1, Fire = 2, Ice = 3, Sige = 4, Water = 5, None = 6};
    public enum AttackType{Air = 0, Ground = 1, Both = 2 };
    public enum MobType{Mob = 0, Boss = 1};

    #region properties
    /// <summary>
    /// Backing field for Instance; only the Instance getter assigns it, so one object serves the
    /// whole game once created.
    /// </summary>
    static DataStorage instance = null;

    //some info for programmer for some variables (esp. UpgradeValue variables)
    //upgrade values:
    //  public int percentageOfUpgrade= 0; is in percents (means: 60 = 60% more need for upgrade)
    Resource incResourceUpgradeWorkshop;    //in percent
    /// <summary>
    /// Amounts per resource for the workshop upgrade; InitGame sets each of them to 1.
    /// </summary>
    Resource needsForUpgradeWorkshop;

    //flag to init game only once
    bool wasInit= false;

    //max index in tutorial text array
    int indexTutorial= 0;

    //some flags : wasResourcesCollected is only used in Level for calculate wave (TDlevelLogic - function CreateWave)
    public bool wasResourcesCollected = false;

    // events:
    public delegate void selectionCell(TDCell cell);
    public delegate void selectionTower(TDTower tower);
    public delegate void selectionBuilding(TDBuilding building);
    public delegate void cancelSelection(GameObject tower);
    public delegate void resoucesChanged(ResourceType type, int val);

    public event selectionCell SelectionCell;
    public event selectionTower SelectionTower;
    public event selectionBuilding SelectionBuilding;
    public event cancelSelection CancelSelection;
    public event resoucesChanged ResourcesChanged;

    /// <summary>
    /// Each read of ID calls getRandom on this object again, with bounds 1000000 and 2000000 given
    /// at construction.
    /// </summary>
    private Randomizer randomID = new Randomizer(1000000, 2000000);

    /// <summary>
    /// Built once, when the single instance is constructed, from the Unity data folder of the
    /// running build.
    /// </summary>
    public string XMLPath = Application.dataPath + "/DataXML/";

    private TDCell _selectedCell = null;
    private TDTower _selectedTower = null;
    private TDBuilding _selectedBuilding = null;

    /// <summary>
    /// Starting totals; ResetResources restores these same values (150, 350, 700) through the
    /// setters.
    /// </summary>
    private int _rGold = 150;
    private int _rRock = 350;
    private int _rWood = 700;

    private bool _fbInit = false;

    #region NEW_STUFF

    private bool _showFacebook = false;
    private bool _clickDisable = false;

    private string _lastScene = string.Empty;
    public string LastScene
    {
        get { return _lastScene; }
        set { _lastScene = value; }
    }

    private bool _activeStore = false;
    public bool ActiveStore
    {
        get { return _activeStore; }
    }

    #endregion NEW

    public int destroyedWave = -1;

    /// <summary>
    /// Level init appends to these lists. Tower and MobCreep are structs, so each entry is a copy
    /// taken at the moment of Add.
    /// </summary>
    public List<Tower> allTowers = new List<Tower>();
	public List<MobCreep> allCreeps = new List<MobCreep>();



	/// <summary>
	/// Shared creep life, starting at 10 and grown by IncreaseLifeCreep; every call builds on the
	/// previous result.
	/// </summary>
	float lifeCreep = 10;

    public string passKey = "YOUR_PASS_KEY";
    public string scoreURL = "http://scores.game-server.example/3dGames/lumnia/score.php";

    public string linkGooglePlay = "https://play.google.com/store/apps/details?id=YOUR_APP_ID&hl=en";
    #endregion properties

    /// <summary>
    /// Creates the object on the first read and returns the same one on every later read.
    /// </summary>
    public static DataStorage Instance
    {
        get
        {
            if (instance == null)
			{
				instance = new DataStorage();
			}
            return instance;
        }
    }

    #region selection managment
    public TDCell SelectedCell
    {
        get { return _selectedCell; }
        set
        {
            // Assigning null unhighlights and hides the previously selected cell; assigning
            // another cell leaves the old one's display untouched here.
            if (value == null && _selectedCell != null)
            {
                _selectedCell.IsHighlighted = false;
                _selectedCell.renderer.enabled = false;
            }

            // Subscribers run before the field changes, so inside the callback SelectedCell still
            // returns the old cell.
            if (SelectionCell != null)
                SelectionCell(value);
            _selectedCell = value;
        }
    }

    /// <summary>
    /// ResetSelection runs first, so choosing a tower, or null, always drops the building selection
    /// and raises SelectionBuilding with null.
    /// </summary>
    public TDTower SelectedTower
    {
        get { return _selectedTower; }
        set
        {
            ResetSelection();

            // A different tower, or null, turns off the old tower's Select. Picking the same tower
            // again flips its flag, so a second tap deselects it while SelectedTower still holds
            // it.
            if (_selectedTower != null && _selectedTower != value)
                _selectedTower.Select = false;

            if (value != null)
            {
                if (value == _selectedTower)
                    value.Select = !value.Select;  // toggle aktivieren
                else
                    value.Select = true;
            }

            // Subscribers see the new value before _selectedTower is updated.
            if (SelectionTower != null)
                SelectionTower(value);
            _selectedTower = value;
        }
    }

    public TDBuilding SelectedBuilding
    {
        get { return _selectedBuilding; }
        set
        {
            // The tower setter called here runs ResetSelection, which deselects the current
            // building and sets _selectedBuilding to null. Both setters also raise their own
            // events with null.
            SelectedCell = null;
            SelectedTower = null;

            if (_selectedBuilding != null)
                if (_selectedBuilding != value)
                    _selectedBuilding.Select = false;

            // By this point _selectedBuilding is already null, so any non-null value gets Select =
            // true, including the building that was already selected. SelectionBuilding therefore
            // fires twice: once with null, then with value.
            if (value != null)
                if (_selectedBuilding != value)
                    value.Select = true;

            if (SelectionBuilding != null)
                SelectionBuilding(value);
            _selectedBuilding = value;
        }
    }

    /// <summary>
    /// Raises SelectionBuilding with null even when no building was selected.
    /// </summary>
    public void ResetSelection()
    {
        if (_selectedBuilding != null)
            _selectedBuilding.Select = false;

        if (SelectionBuilding != null)
            SelectionBuilding(null);
        _selectedBuilding = null;
    }

    #endregion

    #region Resource functions

    #region Resource variables
    //Workshop
    public Resource Workshop{
        get { return incResourceUpgradeWorkshop; }
        set { incResourceUpgradeWorkshop = value; }
    }

    public Resource NeedsForUpgradeWorkshop{
        get { return needsForUpgradeWorkshop; }
        set { needsForUpgradeWorkshop = value; }
    }
    public int IndexTutorial
    {
        get { return indexTutorial;}
        set {indexTutorial= value;}
    }
    #endregion

    /// <summary>
    /// Returns a new draw from randomID on every read instead of a stored value.
    /// </summary>
    public int ID
    {
        get { return randomID.getRandom(); }
    }

    public float LifeCreep
    {
        get { return lifeCreep; }
        set { lifeCreep = value; }
    }
    /// <summary>
    /// Every assignment raises ResourcesChanged with the new total, even when the value is
    /// unchanged. The same pattern holds for Rock and Wood.
    /// </summary>
    public int Gold
    {
        get { return _rGold; }
        set
        {
            _rGold = value;
            if (ResourcesChanged != null)
                ResourcesChanged(ResourceType.Gold, _rGold);
        }
    }

    public int Rock
    {
        get { return _rRock; }
        set
        {
            _rRock = value;
            if (ResourcesChanged != null)
                ResourcesChanged(ResourceType.Rock, _rRock);
        }
    }

    public int Wood
    {
        get { return _rWood; }
        set
        {
            _rWood = value;
            if (ResourcesChanged != null)
                ResourcesChanged(ResourceType.Wood, _rWood);
        }
    }
#endregion

    #region other values

    public bool FBInit
    {
        get { return _fbInit; }
        set { _fbInit = value; }
    }
    public bool ShowFacebook
    {
        get { return _showFacebook; }
        set { _showFacebook = value; }
    }

    public bool ClickDisable
    {
        get { return _clickDisable; }
        set { _clickDisable = value; }
    }

    #endregion other values

    #region tower/creeps

    /// <summary>
    /// Linear search of allTowers by type. Returns the index of the first match, or -1 when nothing
    /// matches, for example before InitLevelTowers has run.
    /// </summary>
    public int GetIndexByTowerType(TowerType _type)
    {
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (_type == allTowers[i].type)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Adds count raised to the power count/200 to the default. With count 100 and default 5: 5 +
    /// 100^0.5 = 15. With count 0: 5 + 0^0 = 6, because Pow(0, 0) is 1.
    /// </summary>
    public float IncreaseSkillFormula(int _count, int _defaultValue)
    {
        return _defaultValue + Mathf.Pow(_count, _count / 200f);
    }

    /// <summary>
    /// Story mode adds 10% plus 0.3 per DataManager level: 10 at level 2 becomes 10 + 1 + 0.6 =
    /// 11.6. Any other mode adds 25%, so 10 becomes 12.5.
    /// </summary>
    public float IncreaseLifeCreep()
    {
        if (LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
            lifeCreep += lifeCreep * 0.1f + DataManager.Instance.Level * 0.3f;
        else
            lifeCreep += lifeCreep * 0.25f;
        return lifeCreep;
    }

    /// <summary>
    /// _count / 70 is integer division, so the tangent term is Tan(0) = 0 below 70 and the result
    /// is count + default: count 10 and default 5 gives 0 + 11 + 4 = 15. At count 70 it is Tan(1) ≈
    /// 1.557 + 71 + 4 ≈ 76.557, which rounds to 77.
    /// </summary>
    public int IncreaseSkillFormulaUpTower(int _count, int _defaultValue)
    {
        return Mathf.RoundToInt(Mathf.Tan(_count / 70) + (_count + 1) + (_defaultValue - 1));
    }

    #endregion

    public void LoadScene(string _name)
    {
        Application.LoadLevel(_name);
    }

    #region levels:
    /// <summary>
    /// Twenty entries. Until SetLevels runs, each is a default struct with null arrays and zero
    /// numbers.
    /// </summary>
    public LevelInit[] levels = new LevelInit[20];

    /// <summary>
    /// One level's settings as read by level code. SetLevels gives every level 10 creeps and
    /// rateBossWave 5.
    /// </summary>
    public struct LevelInit{
        public TowerType[] towersType;
        public TDCreep.Type[] creepsType;
        public int[] wavesOfTypes;
        public int numOfCreeps;
        public int delayBetweenCreeps;
        public int delayBetweenWaves;
        public int rateBossWave;
    }
    #region SetLevelStuff
    /// <summary>
    /// Levels 1 to 3 are written out one by one, each adding a tower type; levels 2 and 3 also each
    /// add a creep type. Indices 3 to 18 share one setup with a delay of 2 between creeps. Index
    /// 19, the last, differs from them only by a delay of 5 between waves instead of 8. Level 1 and
    /// every level from index 3 get an empty wavesOfTypes array.
    /// </summary>
    public void SetLevels()
    {
        //Level 1:
		levels[0].towersType = new TowerType[] {TowerType.Arrow, TowerType.Ice};
		levels[0].creepsType = new TDCreep.Type[] {TDCreep.Type.Enigma};
		levels[0].wavesOfTypes = new int[] {	};
        levels[0].numOfCreeps = 10;
        levels[0].delayBetweenCreeps = 3;
        levels[0].delayBetweenWaves = 8;
        levels[0].rateBossWave = 5;

        //Level 2:
        levels[1].towersType = new TowerType[] { TowerType.Arrow, TowerType.Ice, TowerType.Water };
        levels[1].creepsType = new TDCreep.Type[] { TDCreep.Type.Enigma, TDCreep.Type.Fire };
        levels[1].wavesOfTypes = new int[] {1,3 };
        levels[1].numOfCreeps = 10;
        levels[1].delayBetweenCreeps = 3;
        levels[1].delayBetweenWaves = 8;
        levels[1].rateBossWave = 5;

        //Level 3:
        levels[2].towersType = new TowerType[] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire };
        levels[2].creepsType = new TDCreep.Type[] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice };
        levels[2].wavesOfTypes = new int[] { 1, 2, 3 };
        levels[2].numOfCreeps = 10;
        levels[2].delayBetweenCreeps = 3;
        levels[2].delayBetweenWaves = 8;
        levels[2].rateBossWave = 5;

        for (int i = 3; i < levels.Length; i++)
        {
            // Because levels holds 20 entries, only index 19 reaches the else branch.
            if (i < 19)
            {
                //Level 4 and higher:
                levels[i].towersType = new TowerType[] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire, TowerType.Air, TowerType.Sige };
                levels[i].creepsType = new TDCreep.Type[] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice, TDCreep.Type.Piglit, TDCreep.Type.Dragoon };
                levels[i].wavesOfTypes = new int[] {  };
                levels[i].numOfCreeps = 10;
                levels[i].delayBetweenCreeps = 2;
                levels[i].delayBetweenWaves = 8;
                levels[i].rateBossWave = 5;
            }
            else
            {
                levels[i].towersType = new TowerType[] { TowerType.Arrow, TowerType.Ice, TowerType.Water, TowerType.Fire, TowerType.Air, TowerType.Sige };
                levels[i].creepsType = new TDCreep.Type[] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice, TDCreep.Type.Piglit, TDCreep.Type.Dragoon };
                levels[i].wavesOfTypes = new int[] { };
                levels[i].numOfCreeps = 10;
                levels[i].delayBetweenCreeps = 2;
                levels[i].delayBetweenWaves = 5;
                levels[i].rateBossWave = 5;
            }
        }
    }

    //################## InitGame/Level
    #region Level
    public void InitGame()
    {
        // wasInit makes this body run only on the first call; later calls change nothing,
        // including CurrentLevel.resource.
        if (!wasInit)
        {
            incResourceUpgradeWorkshop.gold = 20;
            incResourceUpgradeWorkshop.rock = 50;
            incResourceUpgradeWorkshop.wood = 100;

            needsForUpgradeWorkshop.gold= 1;
            needsForUpgradeWorkshop.rock = 1;
            needsForUpgradeWorkshop.wood = 1;

            //init percentage-value-defaults
            percentageUpgradeValues.resources = 60;
            percentageUpgradeValues.skills = 10;
            percentageUpgradeValues.level = 50;

            //init values for current level
            CurrentLevel.resource.gold = Gold;
            CurrentLevel.resource.rock = Rock;
            CurrentLevel.resource.wood = Wood;

            wasInit = true;
        }
    }

    /// <summary>
    /// Reads the bastion from the profile before anything else, because every formula below scales
    /// with it.
    /// </summary>
    public void InitLevelStory()
    {
        // Get Level
        CurrentLevel.bastion = DataManager.Instance.Bastion;

        Resource initResource;
        // Each total grows by bastion/10 of itself in integer arithmetic, multiplying first: Gold
        // 150 at bastion 3 gives 150 + 450/10 = 195. At bastion 0 nothing changes.
        initResource.gold = this.Gold + this.Gold * CurrentLevel.bastion / 10;
        initResource.rock = this.Rock + this.Rock * CurrentLevel.bastion / 10;
        initResource.wood = this.Wood + this.Wood * CurrentLevel.bastion / 10;

        // Fixed base amounts. Building yields and tower costs are multiples of these.
        Resource _initResource;
        _initResource.gold = 20;
        _initResource.rock = 50;
        _initResource.wood = 100;

        //get resources from profile
        CurrentLevel.resource = initResource;
        // Writing through the setters raises ResourcesChanged once for each resource.
        Gold = CurrentLevel.resource.gold;
        Rock = CurrentLevel.resource.rock;
        Wood = CurrentLevel.resource.wood;

        CurrentLevel.townLife.init = 25;
        CurrentLevel.townLife.current = CurrentLevel.townLife.init;

        //get resources for next level
        NextLevel.bastion = CurrentLevel.bastion + 1;
        // Uses the already scaled Gold: with 195 at bastion 3, next gold is 195 + 12 × 20 × 3 / 2
        // = 195 + 360 = 555.
        NextLevel.resource.gold = Gold + 12 * _initResource.gold * CurrentLevel.bastion / 2;
        NextLevel.resource.rock = Rock + 12 * _initResource.rock * CurrentLevel.bastion / 2;
        NextLevel.resource.wood = Wood + 12 * _initResource.wood * CurrentLevel.bastion / 2;

        // Buildings, towers and creeps are rebuilt from the same base; towers and creeps are
        // appended to the shared lists.
        InitLevelBuildings(_initResource);
        InitLevelTowers(_initResource);
        InitLevelCreeps(_initResource);
        
        // Clears any pending tower placement and hides that tower's range.
        _newTowerEnum.Reset();
    }

    /// <summary>
    /// Unlike the story variant, keeps the totals unscaled and takes the bastion from
    /// DataManager.Level rather than Bastion. It also does not assign Gold, Rock or Wood, so no
    /// ResourcesChanged fires, and it leaves NextLevel as it was.
    /// </summary>
    public void InitLevelSurvival()
    {
        Resource initResource;
        initResource.gold = this.Gold;
        initResource.rock = this.Rock;
        initResource.wood = this.Wood;

        Resource _initResource;
        _initResource.gold = 20;
        _initResource.rock = 50;
        _initResource.wood = 100;

        CurrentLevel.bastion = DataManager.Instance.Level; //get the Level from profile
        CurrentLevel.resource = initResource;
        CurrentLevel.townLife.init = 25;
        CurrentLevel.townLife.current = CurrentLevel.townLife.init;

        InitLevelBuildings(_initResource);
        InitLevelTowers(_initResource);
        InitLevelCreeps(_initResource);

        _newTowerEnum.Reset();
    }

    /// <summary>
    /// Each producing building yields ten times its base: 200 gold, 500 rock and 1000 wood with the
    /// standard base. WorkShop gets only its texts here.
    /// </summary>
    private void InitLevelBuildings(Resource _initResorce)
    {
        TownHall.title = Messages.Instance.ingame_TOWNHALL_BUILDING_TITLE;
        TownHall.description = Messages.Instance.ingame_TOWNHALL_BUILDING_DESCRIPTION;
        TownHall.type = ResourceType.Gold;
        TownHall.amountOfResource = _initResorce.gold * 10;
        // The delay shrinks by 2 per bastion: 100 at bastion 0, 60 at bastion 20, and 0 at bastion
        // 50.
        TownHall.regenerateDelay = 100.0f - (float)DataManager.Instance.Bastion * 2.0f;
        TownHall.upgradeLevel = 1;
        TownHall.upgradeDelay = 10.0f;

        StoneMine.title = Messages.Instance.ingame_STONEMINE_BUILDING_TITLE;
        StoneMine.description = Messages.Instance.ingame_STONEMINE_BUILDING_DESCRIPTION;
        StoneMine.type = ResourceType.Rock;
        StoneMine.amountOfResource = _initResorce.rock * 10;
        StoneMine.regenerateDelay = 100.0f - (float)DataManager.Instance.Bastion * 2.0f;
        StoneMine.upgradeLevel = 1;
        StoneMine.upgradeDelay = 10.0f;

        LumberMill.title = Messages.Instance.ingame_LUMBERMILL_BUILDING_TITLE;
        LumberMill.description = Messages.Instance.ingame_LUMBERMILL_BUILDING_DESCRIPTION;
        LumberMill.type = ResourceType.Wood;
        LumberMill.amountOfResource = _initResorce.wood * 10;
        LumberMill.regenerateDelay = 100.0f - (float)DataManager.Instance.Bastion * 2.0f;
        LumberMill.upgradeLevel = 1;
        LumberMill.upgradeDelay = 10.0f;

        WorkShop.title = Messages.Instance.ingame_WORKSHOP_BUILDING_TITLE;
        WorkShop.description = Messages.Instance.ingame_WORKSHOP_BUILDING_DESCRIPTION;
    }

    /// <summary>
    /// Costs are multiples of the base: Air, Flame and Water ×3, Arrow ×4, Ice ×6, Sige ×9, so Sige
    /// costs 180 gold, 450 rock and 900 wood. Towers are added in the order of TowerType's values 0
    /// to 5, so on a first init a tower's list index equals its enum value. Current range, damage
    /// and fire rate start equal to their init values.
    /// </summary>
    private void InitLevelTowers(Resource _initResorce)
    {
        #region Tower Air
        TowerAir.type = TowerType.Air;
        TowerAir.title = Messages.Instance.ingame_AIR_TOWER_TITLE; //"Air"
        TowerAir.description = Messages.Instance.ingame_AIR_TOWER_DESCRIPTION; //"This airtower can only attack air enemies"
        TowerAir.skill.attack = AttackType.Air;
        TowerAir.skill.timeToBuild = 7; //7 seconds
        TowerAir.skill.range.init = 200;
        TowerAir.skill.range.current = TowerAir.skill.range.init;
        TowerAir.skill.damage.init = 3;
        TowerAir.skill.damage.current = TowerAir.skill.damage.init;
        TowerAir.skill.fireRate.init = 0.5f;
        TowerAir.skill.fireRate.current = TowerAir.skill.fireRate.init;
        TowerAir.resource.gold = 3 * _initResorce.gold;
        TowerAir.resource.rock = 3 * _initResorce.rock;
        TowerAir.resource.wood = 3 * _initResorce.wood;
        TowerAir.upgradeLevel = 1;

        // Adds a copy, so later edits to TowerAir do not change this list entry.
        allTowers.Add(TowerAir);
        #endregion

        #region Tower Arrow
        TowerArrow.type = TowerType.Arrow;
        TowerArrow.title = Messages.Instance.ingame_ARROW_TOWER_TITLE; //"Arrow"
        TowerArrow.description = Messages.Instance.ingame_ARROW_TOWER_DESCRIPTION; //"This arrowtower"
        TowerArrow.skill.attack = AttackType.Both;
        TowerArrow.skill.timeToBuild = 7;
        TowerArrow.skill.range.init = 225;
        TowerArrow.skill.range.current = TowerArrow.skill.range.init;
        TowerArrow.skill.damage.init = 8;
        TowerArrow.skill.damage.current = TowerArrow.skill.damage.init;
        TowerArrow.skill.fireRate.init = 1.0f;
        TowerArrow.skill.fireRate.current = TowerArrow.skill.fireRate.init;
        TowerArrow.resource.gold = 4 * _initResorce.gold;
        TowerArrow.resource.rock = 4 * _initResorce.rock;
        TowerArrow.resource.wood = 4 * _initResorce.wood;
        TowerArrow.upgradeLevel = 1;

        allTowers.Add(TowerArrow);
        #endregion

        #region Tower Flame
        TowerFlame.type = TowerType.Fire;
        TowerFlame.title = Messages.Instance.ingame_FLAME_TOWER_TITLE; //"Flame"
        TowerFlame.description = Messages.Instance.ingame_FLAME_TOWER_DESCRIPTION; //"This flametower"
        TowerFlame.skill.attack = AttackType.Both;
        TowerFlame.skill.timeToBuild = 7;
        TowerFlame.skill.range.init = 250;
        TowerFlame.skill.range.current = TowerFlame.skill.range.init;
        TowerFlame.skill.damage.init = 4;
        TowerFlame.skill.damage.current = TowerFlame.skill.damage.init;
        TowerFlame.skill.fireRate.init = 0.5f;
        TowerFlame.skill.fireRate.current = TowerFlame.skill.fireRate.init;
        TowerFlame.resource.gold = 3 * _initResorce.gold;
        TowerFlame.resource.rock = 3 * _initResorce.rock;
        TowerFlame.resource.wood = 3 * _initResorce.wood;
        TowerFlame.upgradeLevel = 1;

        allTowers.Add(TowerFlame);
        #endregion

        #region Tower Ice
        TowerIce.type = TowerType.Ice;
        TowerIce.title = Messages.Instance.ingame_ICE_TOWER_TITLE; //"Ice"
        TowerIce.description = Messages.Instance.ingame_ICE_TOWER_DESCRIPTION; //"This icetower"
        TowerIce.skill.attack = AttackType.Both;
        TowerIce.skill.timeToBuild = 7;
        TowerIce.skill.range.init = 300;
        TowerIce.skill.range.current = TowerIce.skill.range.init;
        TowerIce.skill.damage.init = 2;
        TowerIce.skill.damage.current = TowerIce.skill.damage.init;
        TowerIce.skill.fireRate.init = 1.0f;
        TowerIce.skill.fireRate.current = TowerIce.skill.fireRate.init;
        TowerIce.resource.gold = 6 * _initResorce.gold;
        TowerIce.resource.rock = 6 * _initResorce.rock;
        TowerIce.resource.wood = 6 * _initResorce.wood;
        TowerIce.upgradeLevel = 1;

        allTowers.Add(TowerIce);
        #endregion

        #region Tower Sige
        TowerSige.type = TowerType.Sige;
        TowerSige.title = Messages.Instance.ingame_SIGE_TOWER_TITLE; //"Sige"
        TowerSige.description = Messages.Instance.ingame_SIGE_TOWER_DESCRIPTION; //"This sigetower"
        TowerSige.skill.attack = AttackType.Ground;
        TowerSige.skill.timeToBuild = 7;
        TowerSige.skill.range.init = 200;
        TowerSige.skill.range.current = TowerSige.skill.range.init;
        TowerSige.skill.damage.init = 12;
        TowerSige.skill.damage.current = TowerSige.skill.damage.init;
        TowerSige.skill.fireRate.init = 2.0f;
        TowerSige.skill.fireRate.current = TowerSige.skill.fireRate.init;
        TowerSige.resource.gold = 9 * _initResorce.gold;
        TowerSige.resource.rock = 9 * _initResorce.rock;
        TowerSige.resource.wood = 9 * _initResorce.wood;
        TowerSige.upgradeLevel = 1;
        
        allTowers.Add(TowerSige);
        #endregion

        #region Tower Water
        TowerWater.type = TowerType.Water;
        TowerWater.title = Messages.Instance.ingame_WATER_TOWER_TITLE; //"Water"
        TowerWater.description = Messages.Instance.ingame_WATER_TOWER_DESCRIPTION; //"This watertower"
        TowerWater.skill.attack = AttackType.Ground;
        TowerWater.skill.timeToBuild = 7;
        TowerWater.skill.range.init = 200;
        TowerWater.skill.range.current = TowerWater.skill.range.init;
        TowerWater.skill.damage.init = 4;
        TowerWater.skill.damage.current = TowerWater.skill.damage.init;
        TowerWater.skill.fireRate.init = 0.5f;
        TowerWater.skill.fireRate.current = TowerWater.skill.fireRate.init;
        TowerWater.resource.gold = 3 * _initResorce.gold;
        TowerWater.resource.rock = 3 * _initResorce.rock;
        TowerWater.resource.wood = 3 * _initResorce.wood;
        TowerWater.upgradeLevel = 1;

        allTowers.Add(TowerWater);
        #endregion
    }

    /// <summary>
    /// Only Dragoon attacks Air, and only Dragoon gets current life equal to its init. Every other
    /// creep here gets -1.
    /// </summary>
    private void InitLevelCreeps(Resource _initResorce)
    {
        #region Creep Dragoon
        CreepDragoon.type = TDCreep.Type.Dragoon;
        CreepDragoon.attack = AttackType.Air;
        CreepDragoon.life.init = 10.0f;
        CreepDragoon.life.current = CreepDragoon.life.init;
        CreepDragoon.baseDamage = 1;
        CreepDragoon.speed = 1.0f;

        allCreeps.Add(CreepDragoon);
        #endregion

        #region Creep Enigma
        CreepEnigma.type = TDCreep.Type.Enigma;
        CreepEnigma.attack = AttackType.Ground;
        CreepEnigma.life.init = 10.0f;
        CreepEnigma.life.current = -1;
        CreepEnigma.baseDamage = 1;
        CreepEnigma.speed = 1.0f;

        allCreeps.Add(CreepEnigma);
        #endregion

        #region Creep Ice
        CreepIce.type = TDCreep.Type.Ice;
        CreepIce.attack = AttackType.Ground;
        CreepIce.life.init = 10.0f;
        CreepIce.life.current = -1;
        CreepIce.baseDamage = 1;
        CreepIce.speed = 1.0f;

        allCreeps.Add(CreepIce);
        #endregion

        #region Creep Flame
        CreepFlame.type = TDCreep.Type.Fire;
        CreepFlame.attack = AttackType.Ground;
        CreepFlame.life.init = 10.0f;
        CreepFlame.life.current = -1;
        CreepFlame.baseDamage = 1;
        CreepFlame.speed = 1.0f;

        allCreeps.Add(CreepFlame);
        #endregion

        #region Creep Piglit
        CreepPiglit.type = TDCreep.Type.Piglit;
        CreepPiglit.attack = AttackType.Ground;
        CreepPiglit.life.init = 10.0f;
        CreepPiglit.life.current = -1;
        CreepPiglit.baseDamage = 1;
        CreepPiglit.speed = 1.0f;

        allCreeps.Add(CreepPiglit);
        #endregion
		
		#region Creep Samur
		CreepSamur.type = TDCreep.Type.Samur;
		CreepSamur.attack = AttackType.Ground;
		// Samur stands apart with 1000 life, 25 base damage and speed 0.
		CreepSamur.life.init = 1000.0f;
		CreepSamur.life.current = -1;
		CreepSamur.baseDamage = 25;
		CreepSamur.speed = 0.0f;
		
		allCreeps.Add(CreepSamur);
		#endregion
    }
    #endregion Level

    #endregion

    #endregion

    /// <summary>
    /// Spreads num over gold, rock and wood at 1:3:5, rounding each part separately with
    /// round-half-to-even. For num 2.5: gold +2, rock +8 (7.5), wood +12 (12.5). Each += goes
    /// through a setter, so ResourcesChanged fires three times.
    /// </summary>
    public void AddToResource(float num)
    {
        this.Gold += Mathf.RoundToInt(num * 1.0f);
        this.Rock += Mathf.RoundToInt(num * 3.0f);
        this.Wood += Mathf.RoundToInt(num * 5.0f);
    }

    /// <summary>
    /// Assigning through the properties raises ResourcesChanged for each of the three resources.
    /// </summary>
    public void ResetResources()
    {
        this.Gold = 150;
        this.Rock = 350;
        this.Wood = 700;
    }

    /// <summary>
    /// Turns the colliders of enabled towers on or off. Towers whose Enable is false keep their
    /// collider state. Each object tagged Tower is expected to carry a TDTower component.
    /// </summary>
    public void ActivateAllTowers(bool state)
    {
        foreach (GameObject _t in GameObject.FindGameObjectsWithTag("Tower"))
        {
            if(_t.GetComponent<TDTower>().Enable == true)
                _t.collider.enabled = state;
        }
    }


    /// <summary>
    /// Puts time back to normal speed before saving; both level bastions move up by one.
    /// DataManager.Bastion itself is not changed here.
    /// </summary>
    public void SaveProgress()
    {
        Time.timeScale = 1.0f;

        CurrentLevel.bastion++;
        NextLevel.bastion++;

        // Below bastion 21, Level counts 0 to 4. Reaching 5 resets it to 0 and moves Season up by
        // one; for example Level 4 becomes 0 and the season advances.
        if (DataManager.Instance.Bastion < 21)
        {
            DataManager.Instance.Level++;
            if (DataManager.Instance.Level == 5)
            {
                DataManager.Instance.Level = 0;
                DataManager.Instance.Season++;
            }
        }

        // TopBastion rises by at most one per call, and only while it is behind Bastion.
        if (DataManager.Instance.TopBastion < DataManager.Instance.Bastion)
            DataManager.Instance.TopBastion++;

        DataManager.Instance.SaveDataToExtern();
    }

    /// <summary>
    /// Saves first, then loads the map scene, or the outro once Bastion has reached 21.
    /// </summary>
    public void Advancing()
    {
        SaveProgress();

        if (DataManager.Instance.Bastion < 21)
            DataStorage.Instance.LoadScene("5_map");
        else
            DataStorage.Instance.LoadScene("6_outro");
    }
    
    /// <summary>
    /// Value type: assigning a Resource copies all three amounts.
    /// </summary>
    public struct Resource
    {
        public int gold;
        public int rock;
        public int wood;
    }
    
    public struct Building
    {
        public string title;
        public string description;
        public ResourceType type; //the resourceType which is generated
        public float regenerateDelay; //time between resource regeneration
        public int amountOfResource; //the amout of resources that is generated
        public int upgradeLevel; //the level of the building
        public float upgradeDelay; //time between building upgradation
        public int amountOfResourceUpgrade; //the amout of resources that is boosted per level upgrade
        public Resource needsForUpgrade; //needs for building-upgrade only
    }

    /// <summary>
    /// init holds the starting value and current the running one. Level init copies init into
    /// current, except for creeps set to -1.
    /// </summary>
    public struct Int2
    {
		public int init, current;
    }

    public struct Float2
    {
		public float init, current;
    }

    public struct Level
    {
        public int bastion;
        public Resource resource;
        public Int2 townLife;
    }

    public struct Skills
    {
        public int timeToBuild;
        public Int2 range;
        public Int2 damage;
        public Float2 fireRate;
        public AttackType attack;
    }

    public struct Tower
    {
        public string iconName;
        public TowerType type;
        public string title;
        public string description;
        public int upgradeLevel;
        public bool hasSplashDamage;
        public Skills skill;
        public Resource resource;
    }

    public struct MobCreep
    {
        public TDCreep.Type type;
        public AttackType attack;
        public Float2 life;
        public int baseDamage;
        public float speed;
    }

    public struct Wave
    {
        public int numberOfCreeps;
        public TDCreep.Type type;
    }

    #region Towers Vars

    public Building TownHall;
    public Building StoneMine;
    public Building LumberMill;
    public Building WorkShop;

    public Tower TowerAir;
    public Tower TowerArrow;
    public Tower TowerFlame;
    public Tower TowerIce;
    public Tower TowerSige;
    public Tower TowerWater;
    #endregion

    public SelectedTowerEnum _newTowerEnum;
    public SelectedTowerEnum _selectedTowerEnum;

    /// <summary>
    /// Holds one tower together with a set flag. Assigning TowerTD sets IsSet from whether the
    /// tower is null. Because this is a struct, callers must change the fields on DataStorage
    /// directly; a copy changes only itself.
    /// </summary>
    public struct SelectedTowerEnum
    {
        private bool _isSet;
        private TDTower _towerTD;

        public bool IsSet
        {
            get { return _isSet; }
            // Setting false also calls Reset, which hides the held tower's range and drops the
            // reference.
            set{
                _isSet= value;
                if (value==false)
                    this.Reset();
            }
        }

        public TDTower TowerTD
        {
            get { return _towerTD; }
            set {
                _towerTD = value;
                this.IsSet = (value == null ? false : true);
            }
        }

        public TowerType type;
        public DataStorage.cancelSelection cancel;

        /// <summary>
        /// Does nothing when no tower is held. Otherwise it calls cancel with the tower's
        /// GameObject and then resets, so cancel must be assigned first.
        /// </summary>
        public void Cancel()
        {
            if (_towerTD != null)
            {
                cancel(_towerTD.gameObject);
                Reset();
            }
        }

        /// <summary>
        /// Hides the range of the held tower, if any, before dropping the reference.
        /// </summary>
        public void Reset()
        {
            _isSet = false;
            if (_towerTD != null)
                _towerTD.ShowRange = false;
            _towerTD = null;
        }
    }
    
    #region creep Vars
    public MobCreep CreepDragoon;
    public MobCreep CreepEnigma;
    public MobCreep CreepFlame;
    public MobCreep CreepIce;
    public MobCreep CreepPiglit;
	public MobCreep CreepSamur;
    public MobCreep Portal;

    #endregion

    //Percentage for level and other
    //(for programm: percentage values are in percents, ex. POV= 10, means 10%):
    public UpgradeValues percentageUpgradeValues;

    public struct UpgradeValues
    {
        public int resources;   //in percent
        public int skills;      //in percent
        public int level;       //in percent
    }

    public Int2 baseCenterLife;

    /// <summary>
    /// Filled by the level init methods; only InitLevelStory writes NextLevel.
    /// </summary>
    public Level CurrentLevel;
    public Level NextLevel;

    public TDWave lastWave;
}
