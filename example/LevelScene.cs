/*
 * Builds the story and survival level scenes from code, with every object named, tagged and wired
 * as the level's scripts expect. Level runs LevelPrefabs the first time, which creates the wave,
 * cave, portal, effect, ammo, tower, cell and platform objects and registers them with Host. Later
 * calls only load those by name. Level then adds the common objects and the LevelManager with its
 * pools, the waves and the PrefabsManager. SuiRoot builds the HUD and Town builds the town. The
 * static towerTypes and paths arrays are shared by the prefab step and the scene step, so their
 * order and positions must agree across both.
 */
using UnityEngine;

/// <summary>
/// A story or survival level: the prefabs it instantiates (platforms, cells, paths, caves, waves,
/// creeps, towers, ammo, effects) and the scene's objects (TD_Level, LevelManager with its pools,
/// the waves, the town, the HUD panels under SUIRoot).
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Order matters: it sets manager.towers, names one ammo pool per entry and places HUD button i
	/// at x = i * 1.2. Each entry needs a "tower_" + type prefab, which Tower registers in
	/// LevelPrefabs.
	/// </summary>
	static readonly DataStorage.TowerType[] towerTypes = {
		DataStorage.TowerType.Air, DataStorage.TowerType.Arrow, DataStorage.TowerType.Fire,
		DataStorage.TowerType.Ice, DataStorage.TowerType.Sige, DataStorage.TowerType.Water
	};

	/// <summary>Where creeps come out (node_0, its z set by TDPath) and walk to the town door.</summary>
	static readonly Vector3[][] paths = {
		new[] { new Vector3(11, 0, 31.5f), new Vector3(11, 0, 27), new Vector3(11, 0, 22) },
		new[] { new Vector3(-1, 0, 31.5f), new Vector3(-1, 0, 22.5f), new Vector3(11, 0, 22) }
	};

	/// <summary>
	/// Both paths end at this point, and Town places the gate and the TownDoor collider here.
	/// Moving it without moving the last node of each path leaves creeps stopping short of the
	/// door.
	/// </summary>
	public static readonly Vector3 TownDoor = new Vector3(11, 0, 22);

	/// <summary>
	/// Steps run in order: prefabs exist before anything loads them, and Common creates "Main
	/// Camera" before the Find below looks it up. The HUD is built before the town, which keeps a
	/// reference to it.
	/// </summary>
	static void Level(LevelManager.GameMode mode)
	{
		// "platform_00" is registered at the very end of LevelPrefabs. A later level load finds it
		// and skips rebuilding and re-registering every prefab.
		if (Resources.Load("platform_00") == null) LevelPrefabs();
		Common();
		// The level's camera control: the manager adds the script for the platform's camera type.
		Add<TDCameraManager>(GameObject.Find("Main Camera")).type = TDCameraManager.CameraType.Mobile;
		// Parent of the waves, the town and the tutorial arrow, but not of the manager or
		// PrefabsManager.
		GameObject tdLevel = Obj("TD_Level");

		GameObject managerGo = Obj("LevelManager", null, "LevelManager");
		LevelManager manager = Add<LevelManager>(managerGo);
		manager.gameMode = mode;
		// The inspector's level settings, which survival keeps and story replaces from DataStorage.
		manager.towers = towerTypes;
		// Five types, while the pools below cover every value of TDCreep.Type.
		manager.creepTypes = new[] { TDCreep.Type.Enigma, TDCreep.Type.Fire, TDCreep.Type.Ice, TDCreep.Type.Piglit, TDCreep.Type.Dragoon };
		manager.wavesOfTypes = new int[0];
		manager.NumOfCreeps = 10;
		manager.DelayBetweenCreeps = 2;
		manager.DelayBetweenWaves = 8;
		manager.RateBossWave = 5;
		// 28 blank 256 by 256 textures stand where the inspector would give art.
		manager.creepsTextures = new Texture2D[28];
		for (int i = 0; i < manager.creepsTextures.Length; i++) manager.creepsTextures[i] = new Texture2D(256, 256);
		manager.poolAmmoRef = Obj("PoolAmmo", managerGo);
		// One ObjectPool child per tower type under PoolAmmo, named by type.ToString(), e.g.
		// "Air". The creep pools use every enum value, including any type absent from creepTypes.
		foreach (DataStorage.TowerType type in towerTypes) Add<ObjectPool>(Obj(type.ToString(), manager.poolAmmoRef));
		manager.poolCreepRef = Obj("PoolCreep", managerGo);
		foreach (TDCreep.Type type in System.Enum.GetValues(typeof(TDCreep.Type))) Add<ObjectPool>(Obj(type.ToString(), manager.poolCreepRef));
		manager.poolEffRef = Obj("PoolEff", managerGo);
		Add<ObjectPool>(manager.poolEffRef);
		manager.poolSoundEffRef = Obj("PoolSoundEff", managerGo);
		Add<ObjectPool>(manager.poolSoundEffRef);
		manager.bgSoundRef = Obj("bgSound", managerGo);

		manager.wavesRef = Add<TDWaves>(Obj("Waves", tdLevel));
		// The "wave" prefab from LevelPrefabs already holds one creep prefab per creep type.
		manager.wavesRef.wavePrefab = ((GameObject)Resources.Load("wave")).GetComponent<TDWave>();
		manager.wavesRef.managerRef = manager;

		PrefabsManager prefabs = Add<PrefabsManager>(Obj("PrefabsManager"));
		// Both prefabs carry a TDCave component. Only the prefab names differ.
		prefabs.cave = ((GameObject)Resources.Load("cave")).transform;
		prefabs.portal = ((GameObject)Resources.Load("portal")).transform;

		manager.suiRootRef = SuiRoot();
		// Town receives the finished SUIRoot, so SuiRoot must come first.
		manager.townBaseRef = Town(tdLevel, manager.suiRootRef);

		// The tutorial's pointer over the cell to build on.
		GameObject arrow = Obj("arrow", tdLevel, "Arrow");
		// World position, since the arrow has no parent offset.
		arrow.transform.position = new Vector3(9.5f, 30f, 25.5f);
		Add<Animator>(arrow);
	}

	/// <summary>
	/// Places TownBase at (14, 0, 20) and builds four buildings through Building. The gate and the
	/// door get world positions set after parenting, so they sit at TownDoor whatever the town's
	/// own position.
	/// </summary>
	static TDTownBase Town(GameObject tdLevel, SUIRoot suiRoot)
	{
		GameObject townGo = Obj("TownBase", tdLevel, "TownBase");
		townGo.transform.position = new Vector3(14, 0, 20);
		TDTownBase town = Add<TDTownBase>(townGo);
		town.suiRef = suiRoot;
		// One particle system from the prefab is shared by all four buildings.
		ParticleSystem upgradeEffect = ((GameObject)Resources.Load("upgrade_effect")).GetComponent<ParticleSystem>();
		town.TownHall = Building<TDBuilding>(town, "TownHall", DataStorage.TownBuilding.TownHall, DataStorage.ResourceType.Gold, upgradeEffect);
		town.StoneMine = Building<TDBuilding>(town, "StoneMine", DataStorage.TownBuilding.StoneMine, DataStorage.ResourceType.Rock, upgradeEffect);
		town.LumberMill = Building<TDBuilding>(town, "LumberMill", DataStorage.TownBuilding.LumberMill, DataStorage.ResourceType.Wood, upgradeEffect);
		town.WorkShoop = Building<TDWorkShoop>(town, "WorkShop", DataStorage.TownBuilding.WorkShop, DataStorage.ResourceType.None, upgradeEffect);

		Obj("gate", townGo).transform.position = TownDoor;
		GameObject door = Obj("TownDoor", townGo);
		door.transform.position = TownDoor;
		// The Renderer, BoxCollider and Rigidbody give the door a body that creeps can hit;
		// TDTownDoor holds the door's behaviour.
		Add<Renderer>(door);
		Add<BoxCollider>(door);
		Add<Rigidbody>(door);
		Add<TDTownDoor>(door);
		return town;
	}

	/// <summary>
	/// Spaces buildings along x by twice their enum value: a TownBuilding value of 3 puts the
	/// building 6 units to the right of TownBase.
	/// </summary>
	static T Building<T>(TDTownBase town, string name, DataStorage.TownBuilding type, DataStorage.ResourceType resource, ParticleSystem upgradeEffect) where T : TDBuilding
	{
		GameObject go = Obj(name, town.gameObject, new Vector3((int)type * 2, 0, 0));
		Add<BoxCollider>(go);
		T building = Add<T>(go);
		building.townBaseRef = town;
		building.type = type;
		building.typeResource = resource;
		building.sResourceIcon = Add<SpriteRenderer>(Obj("icon", go));
		building.sTimeBar = Add<SpriteRenderer>(Obj("bar", go));
		// Four blank icon sprites go beside four time-bar colours.
		building.resourceIcons = Sprites(4);
		building.timeBarColors = new[] { Color.white, Color.grey, Color.green, Color.blue };
		building.hightlight = Obj("highlight", go);
		building.upgradeEffect = upgradeEffect;
		GameObject indicator = Obj("indicator", go);
		Add<SpriteRenderer>(indicator);
		building.indicator = Add<IndicatorAnim>(indicator);
		return building;
	}

	/// <summary>The HUD: off until LevelManager turns it on; each panel hides itself when it starts.</summary>
	static SUIRoot SuiRoot()
	{
		// The root has no parent and spans 1280 by 720; every panel below is its child.
		SUIRoot root = Item<SUIRoot>(null, "SUIRoot", 1280, 720);
		GameObject r = root.gameObject;

		root.resourcesRef = Item<SUIResources>(r, "resources", 600, 80);
		root.resourcesRef.rootRef = root;
		root.resourcesRef.goldRef = Label(root.resourcesRef.gameObject, "gold");
		root.resourcesRef.rockRef = Label(root.resourcesRef.gameObject, "rock");
		root.resourcesRef.woodRef = Label(root.resourcesRef.gameObject, "wood");

		root.towersRef = Item<SUITowers>(r, "towers", 1200, 200);
		root.towersRef.rootRef = root;
		// Types starts empty while the buttons array is sized from towerTypes.
		root.towersRef.types = new DataStorage.TowerType[0];
		root.towersRef.towers = new SUITower[towerTypes.Length];
		for (int i = 0; i < towerTypes.Length; i++)
		{
			SUITower button = Button<SUITower>(root.towersRef.gameObject, "tower_" + towerTypes[i]);
			// Buttons sit 1.2 units apart on one row: the sixth (i = 5) is at x 6, y -3.
			button.transform.position = new Vector3(i * 1.2f, -3f, 0);
			button.rootRef = root;
			button.towerType = towerTypes[i];
			// Loads the tower prefab registered by Tower; it exists because Level ran LevelPrefabs
			// first.
			button.towerPrefab = ((GameObject)Resources.Load("tower_" + towerTypes[i])).GetComponent<TDTower>();
			root.towersRef.towers[i] = button;
		}

		root.towerInfoRef = Item<SUITowerInfo>(r, "towerInfo", 400, 600);
		SUITowerInfo info = root.towerInfoRef;
		GameObject infoGo = info.gameObject;
		info.rootRef = root;
		info.btnDestroy = Button(infoGo, "btn_destroy");
		info.btnUpgrade = Button(infoGo, "btn_upgrade");
		info.btnClose = Button(infoGo, "btn_close");
		info.iconTower = Add<SpriteRenderer>(Obj("icon", infoGo));
		info.txtDestroyGold = Label(infoGo, "destroy_gold");
		info.txtDestroyRock = Label(infoGo, "destroy_rock");
		info.txtDestroyWood = Label(infoGo, "destroy_wood");
		info.txtUpgradeGold = Label(infoGo, "upgrade_gold");
		info.txtUpgradeRock = Label(infoGo, "upgrade_rock");
		info.txtUpgradeWood = Label(infoGo, "upgrade_wood");
		info.txtRate = Label(infoGo, "rate");
		info.txtDamage = Label(infoGo, "damage");
		info.txtRay = Label(infoGo, "ray");
		info.txtDescription = Label(infoGo, "description");

		root.needsInfoRef = Item<SUITowerNeedsInfo>(r, "needsInfo", 300, 150);
		root.needsInfoRef.rootRef = root;
		root.needsInfoRef.gold = Label(root.needsInfoRef.gameObject, "gold");
		root.needsInfoRef.rock = Label(root.needsInfoRef.gameObject, "rock");
		root.needsInfoRef.wood = Label(root.needsInfoRef.gameObject, "wood");
		root.needsInfoRef.sprite = Item<GameObject2D>(root.needsInfoRef.gameObject, "sprite");

		root.livesWavesRef = Item<SUILivesWaves>(r, "livesWaves", 300, 100);
		root.livesWavesRef.rootRef = root;
		root.livesWavesRef.txtLives = Label(root.livesWavesRef.gameObject, "lives");
		root.livesWavesRef.txtWaves = Label(root.livesWavesRef.gameObject, "waves");

		root.winnerRef = Item<SUIWinner>(r, "winner", 800, 600);
		root.winnerRef.rootRef = root;
		root.winnerRef.btnQuit = Button(root.winnerRef.gameObject, "btn_quit");
		root.winnerRef.cLang = Add<SpriteRenderer>(Obj("lang", root.winnerRef.gameObject));
		root.winnerRef.languages = Sprites(8);

		root.losserRef = Item<SUILosser>(r, "losser", 800, 600);
		root.losserRef.rootRef = root;
		root.losserRef.btnQuit = Button(root.losserRef.gameObject, "btn_quit");
		root.losserRef.btnReplay = Button(root.losserRef.gameObject, "btn_replay");
		root.losserRef.cLang = Add<SpriteRenderer>(Obj("lang", root.losserRef.gameObject));
		root.losserRef.languages = Sprites(8);

		root.menuRef = Item<SUIMenu>(r, "menu", 300, 100);
		root.menuRef.rootRef = root;
		root.menuRef.btnQuit = Button(root.menuRef.gameObject, "btn_quit");
		root.menuRef.btnSpeedUp = Button(root.menuRef.gameObject, "btn_speed");
		root.menuRef.btnFb = Button<SUIBtnFacebook>(root.menuRef.gameObject, "btn_fb");

		root.msgBoxRef = Item<SUIMsgBoxWin>(r, "msgBox", 800, 400);
		SUIMsgBoxWin box = root.msgBoxRef;
		box.rootRef = root;
		// The message box holds three child windows, buy, quit and msg. Each keeps a reference
		// back to the box.
		box.buyRef = Add<SUIWinBuy>(Obj("buy", box.gameObject));
		box.buyRef.msgBoxRef = box;
		box.buyRef.btnQuit = Button(box.buyRef.gameObject, "btn_quit");
		box.buyRef.btnOk = Button(box.buyRef.gameObject, "btn_ok");
		box.buyRef.txtDescription = Label(box.buyRef.gameObject, "description");
		box.quitRef = Add<SUIWinQuit>(Obj("quit", box.gameObject));
		box.quitRef.msgBoxRef = box;
		box.quitRef.btnOk = Button(box.quitRef.gameObject, "btn_ok");
		box.quitRef.btnCancel = Button(box.quitRef.gameObject, "btn_cancel");
		box.quitRef.txt = Label(box.quitRef.gameObject, "txt");
		box.msgRef = Add<SUIWinMsg>(Obj("msg", box.gameObject));
		box.msgRef.parentRef = box;
		box.msgRef.txt = Label(box.msgRef.gameObject, "txt");

		root.workshopRef = Item<SUIWorkshop>(r, "workshop", 500, 600);
		SUIWorkshop workshop = root.workshopRef;
		GameObject shopGo = workshop.gameObject;
		workshop.rootRef = root;
		workshop.txtTitle = Label(shopGo, "title");
		workshop.txtDescription = Label(shopGo, "description");
		workshop.txtGold = Label(shopGo, "gold");
		workshop.txtRock = Label(shopGo, "rock");
		workshop.txtWood = Label(shopGo, "wood");
		workshop.btnClose = Button(shopGo, "btn_close");
		workshop.btnGold = Button(shopGo, "btn_gold");
		workshop.btnRock = Button(shopGo, "btn_rock");
		workshop.btnWood = Button(shopGo, "btn_wood");
		workshop.selectBg = Add<SpriteRenderer>(Obj("select", shopGo));
		workshop.upgradeRef = Add<SUIWorkshopUpgrade>(Obj("upgrade", shopGo));
		workshop.upgradeRef.workshopRef = workshop;
		workshop.upgradeRef.txtGold = Label(workshop.upgradeRef.gameObject, "gold");
		workshop.upgradeRef.txtRock = Label(workshop.upgradeRef.gameObject, "rock");
		workshop.upgradeRef.txtWood = Label(workshop.upgradeRef.gameObject, "wood");
		workshop.upgradeRef.txtCosts = Label(workshop.upgradeRef.gameObject, "costs");
		workshop.upgradeRef.btnUpgrade = Button(workshop.upgradeRef.gameObject, "btn_upgrade");

		root.tutorialRef = Item<SUITutorial>(r, "tutorial", 600, 200);
		root.tutorialRef.rootRef = root;
		root.tutorialRef.txt = Label(root.tutorialRef.gameObject, "txt");
		root.tutorialRef.btnArrow = Button(root.tutorialRef.gameObject, "btn_arrow");
		root.tutorialRef.Umal = Add<Animation>(Obj("guide", root.tutorialRef.gameObject));

		root.infoBastionRef = Item<SUIInfoBastion>(r, "infoBastion", 400, 100);
		root.infoBastionRef.txt = Label(root.infoBastionRef.gameObject, "txt");

		// The advance button: a Button2D with the panel script beside it.
		Button2D advanceButton = Button(r, "btn_advance");
		// The panel script shares the Button2D's object and gets its own 100 by 100 size.
		root.advanceBtnRef = Add<SUIBtnAdvance>(advanceButton.gameObject);
		root.advanceBtnRef.itemWidth = 100;
		root.advanceBtnRef.itemHeight = 100;
		GameObject advanceIndicator = Obj("indicator", advanceButton.gameObject);
		Add<SpriteRenderer>(advanceIndicator);
		root.advanceBtnRef.indicator = Add<IndicatorAnim>(advanceIndicator);

		root.advancePanelRef = Item<SUIAdvancePanel>(r, "advancePanel", 500, 300);
		SUIAdvancePanel advance = root.advancePanelRef;
		advance.rootRef = root;
		// The panel and the advance button reference each other, so both links are set here.
		advance.advanceBtnRef = root.advanceBtnRef;
		root.advanceBtnRef.advancePanelRef = advance;
		advance.txtTitle = Label(advance.gameObject, "title");
		advance.txtGold = Label(advance.gameObject, "gold");
		advance.txtRock = Label(advance.gameObject, "rock");
		advance.txtWood = Label(advance.gameObject, "wood");
		advance.btnNextLevel = Button(advance.gameObject, "btn_next");

		// Deactivated only after every panel is attached, so the whole HUD starts inactive in the
		// hierarchy.
		r.SetActive(false);
		return root;
	}

	/// <summary>The prefabs a level instantiates, registered under the names it loads them by.</summary>
	static void LevelPrefabs()
	{
		// One explosion effect, not registered under its own name, serves as explodeEff for all
		// six ammo types.
		Transform explode = Effect("explode").transform;
		Host.RegisterPrefab("upgrade_effect", Effect("upgrade_effect").gameObject);

		GameObject wave = Host.Prefab("wave");
		TDWave tdWave = Add<TDWave>(wave);
		// Enum.GetValues returns values sorted by their underlying numbers. Slot i of prefabCreeps
		// therefore matches the i-th value, and Creep builds each one.
		TDCreep.Type[] creepTypes = (TDCreep.Type[])System.Enum.GetValues(typeof(TDCreep.Type));
		tdWave.prefabCreeps = new Transform[creepTypes.Length];
		for (int i = 0; i < creepTypes.Length; i++) tdWave.prefabCreeps[i] = Creep(creepTypes[i]).transform;
		Host.RegisterPrefab("wave", wave);

		GameObject cave = Host.Prefab("cave");
		Add<TDCave>(cave);
		Host.RegisterPrefab("cave", cave);
		GameObject portal = Host.Prefab("portal");
		Add<TDCave>(portal);
		Host.RegisterPrefab("portal", portal);

		// Indices follow the Tower calls below: rocket for Air, arrow for Arrow, fireball for
		// Fire, iceball for Ice, bomb for Sige, splash for Water.
		Transform[] ammo = {
			Ammo<Rocket>("rocket", explode), Ammo<Arrow>("arrow", explode), Ammo<FireBall>("fireball", explode),
			Ammo<IceBall>("iceball", explode), Ammo<Bomb>("bomb", explode), Ammo<Splash>("splash", explode)
		};
		Tower<AirTower>(DataStorage.TowerType.Air, ammo[0]);
		Tower<ArrowTower>(DataStorage.TowerType.Arrow, ammo[1]);
		Tower<FlameTower>(DataStorage.TowerType.Fire, ammo[2]);
		// Only the ice tower gets an extra attack effect.
		Tower<IceTower>(DataStorage.TowerType.Ice, ammo[3]).attackEffPrefab = Effect("ice_effect");
		Tower<SigeTower>(DataStorage.TowerType.Sige, ammo[4]);
		Tower<WaterTower>(DataStorage.TowerType.Water, ammo[5]);

		GameObject cellGo = Host.Prefab("cell");
		// Cells use layer 9 and creeps use layer 10, so raycasts can tell them apart by layer.
		cellGo.layer = 9;
		Add<Renderer>(cellGo);
		Add<BoxCollider>(cellGo);
		TDCell cell = Add<TDCell>(cellGo);

		// One platform serves every season and level: a 10 by 4 grid of cells beside two paths.
		GameObject platformGo = Host.Prefab("platform");
		platformGo.tag = "Platform";
		Platform platform = Add<Platform>(platformGo);
		platform.cellPrefab = cell;
		platform.columns = 10;
		platform.rows = 4;
		// Build runs only after cellPrefab, columns and rows are set, making the grid's cells
		// children of the platform.
		platform.Build();
		platformGo.transform.position = new Vector3(0, 0, 24);
		// Only a child named exactly "cell_91" gets the CellArrow tag; if Build makes none by that
		// name, no cell is tagged.
		foreach (Transform c in platformGo.transform)
			if (c.name == "cell_91") c.tag = "CellArrow";
		GameObject terrain = Obj("terrain", platformGo);
		// A thin 30 by 30 collider under the platform, carrying TDTerrain.
		Add<BoxCollider>(terrain).size = new Vector3(30, 0.1f, 30);
		Add<TDTerrain>(terrain);
		// Each path becomes a "Path"-tagged child of the platform with nodes node_0, node_1 and so
		// on. Node positions are taken from paths as world positions after parenting.
		for (int p = 0; p < paths.Length; p++)
		{
			GameObject path = Obj("path_" + p, platformGo, "Path");
			for (int n = 0; n < paths[p].Length; n++)
			{
				GameObject node = Obj("node_" + n, path);
				node.transform.position = paths[p][n];
				Add<Renderer>(node);
				Add<BoxCollider>(node);
				Add<PathNode>(node);
			}
			Add<TDPath>(path);
		}
		// The same object is registered under 20 names, "platform_00" to "platform_34": four
		// seasons times five levels.
		for (int season = 0; season < 4; season++)
			for (int level = 0; level < 5; level++) Host.RegisterPrefab("platform_" + season + level, platformGo);
	}

	static ParticleSystem Effect(string name)
	{
		return Add<ParticleSystem>(Host.Prefab(name));
	}

	static GameObject Creep(TDCreep.Type type)
	{
		// The prefab is named by the enum value, e.g. "Dragoon", tagged Creep and put on layer 10.
		GameObject go = Host.Prefab(type.ToString());
		go.tag = "Creep";
		go.layer = 10;
		Add<BoxCollider>(go);
		TDCreep creep;
		switch (type)
		{
			case TDCreep.Type.Dragoon: creep = Add<Dragoon>(go); break;
			case TDCreep.Type.Enigma: creep = Add<Enigma>(go); break;
			case TDCreep.Type.Fire: creep = Add<Flame>(go); break;
			case TDCreep.Type.Ice:
				Ice ice = Add<Ice>(go);
				ice.skinColors = new[] { Color.white, new Color(0.7f, 0.8f, 1f, 1f) };
				creep = ice;
				break;
			case TDCreep.Type.Piglit: creep = Add<Piglit>(go); break;
			case TDCreep.Type.Samur: creep = Add<Samur>(go); break;
			// Any type not listed above, besides the six named, gets the Portal script.
			default: creep = Add<Portal>(go); break;
		}
		creep.type = type;
		creep.timeBar = Bar(go);
		creep.origin = Obj("origin", go, new Vector3(0, 0.5f, 0)).transform;
		// Each creep type has its own death effect, named type + "_die".
		creep.dieEff = Effect(type + "_die");
		GameObject mesh = Obj("mesh", go);
		creep.meshs = new[] { Add<Renderer>(mesh) };
		creep.iceCover = Obj("iceCover", go);
		Add<Renderer>(creep.iceCover);
		return go;
	}

	static TDBuildBarTime Bar(GameObject parent)
	{
		// Sits 1.5 units above its parent; towers and creeps both use it.
		GameObject go = Obj("timeBar", parent, new Vector3(0, 1.5f, 0));
		TDBuildBarTime bar = Add<TDBuildBarTime>(go);
		bar.bg = Obj("bg", go);
		Add<Renderer>(bar.bg);
		bar.bar = Obj("bar", go);
		return bar;
	}

	static Transform Ammo<T>(string name, Transform explode) where T : TDAmmo
	{
		GameObject go = Host.Prefab(name);
		Add<T>(go).explodeEff = explode;
		return go.transform;
	}

	static T Tower<T>(DataStorage.TowerType type, Transform ammo) where T : TDTower
	{
		GameObject go = Host.Prefab("tower_" + type);
		go.tag = "Tower";
		Add<BoxCollider>(go);
		T tower = Add<T>(go);
		tower.type = type;
		// An empty exceptions array means no creep type is excluded.
		tower.exceptions = new TDCreep.Type[0];
		tower.prefabAmmo = ammo;
		tower.range = Obj("range", go).transform;
		Add<Renderer>(tower.range.gameObject);
		string[] steps = { "base", "step_1", "step_2", "step_3", "head" };
		for (int i = 0; i < steps.Length; i++)
		{
			// Steps stack 0.3 apart from base to head, so the head sits at y 1.2, offset 0.5 on x
			// and z.
			GameObject step = Obj(steps[i], go, new Vector3(0.5f, i * 0.3f, 0.5f));
			Add<Renderer>(step);
			tower.buildingSteps[i] = step.transform;
		}
		// The head, step 4, turns on y. The barrel under it turns on x, and the muzzle sits 0.5
		// ahead of the barrel.
		tower.headRotateOnY = tower.buildingSteps[4];
		tower.headRotateOnX = Obj("barrel", tower.headRotateOnY.gameObject, Vector3.zero).transform;
		tower.headTriggerPoint = Obj("muzzle", tower.headRotateOnX.gameObject, new Vector3(0, 0, 0.5f)).transform;
		tower.buildTimeBar = Bar(go);
		// Registered only after it is fully wired, under the name SuiRoot loads it by.
		Host.RegisterPrefab("tower_" + type, go);
		return tower;
	}
}
