/*
 * Base class for towers. Build places the tower on a cell, and ConstructTower charges its cost to
 * the current level and reveals buildingSteps over timeToBuild before enabling it. While enabled,
 * Update finds creeps on layer 10 within rangeInUnits and assigns the pick from GetCreep to Enemy,
 * whose setter raises AttackEnemy for subclasses to shoot. Upgrade and Destroy disable the tower
 * and run timed coroutines; Destroy raises TowerDestroy first, then frees the cell and removes the
 * object. rangeInUnits is computed by SetRange, which runs on every ShowRange assignment.
 */
using UnityEngine;
using System.Collections;

public class TDTower : MonoBehaviour {
	#region Events and Delegates
	public delegate void attackEnemy (TDCreep creep);
	public delegate void towerBuild(TDTower tower);
	public delegate void towerFinishConstruction(TDTower tower);
	public delegate void towerDestroy(TDTower tower);
	
	public event towerBuild TowerBuild;
	public event towerFinishConstruction TowerFinishConstruction;
	public event towerDestroy TowerDestroy;
	public event attackEnemy AttackEnemy;
	#endregion
	
	#region Variables
	public int ID = -1;
	/// <summary>
	/// Counts instances that have woken; nothing here decreases it.
	/// </summary>
	public static int towerCount = 0;
	public DataStorage.Tower tower;
	public DataStorage.TowerType type;
	public TDCreep.Type[] exceptions;
	public SpriteRenderer icon;
	public Transform range;
	public Transform[] buildingSteps = new Transform[5];
	public AudioClip buildBaseSound;
	public AudioClip buildHeadSound;
	public ParticleSystem buildEff;
	public TDBuildBarTime buildTimeBar;
	
	//headrotation
	public Transform headRotateOnY;
	public Transform headRotateOnX;
	public Transform headTriggerPoint;
	public Transform prefabAmmo;
	
	private int cellMask = 1 << 9;
	/// <summary>
	/// Layer 10, the layer Update scans for creeps.
	/// </summary>
	private int creepMask = 1 << 10;
	private float dist;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 originOffset;
	
	/// <summary>
	/// Zero until SetRange runs; ConstructTower's ShowRange = false sets it before Enable = true.
	/// </summary>
	private float rangeInUnits;
	private TDCell busyCell;
	private bool _isActive;
	private bool _enemyInRange;
	private TDCreep _enemy;
	private Collider[] _allCreeps;
	private int upgradeLevel;
	
	protected ObjectPool poolAmmo;
	protected ObjectPool poolEff;
	protected ObjectPool poolSoundEff;
	public LevelManager managerRef;
	#endregion
	
	#region Properties
	public bool Select {
		get {return ShowRange;}
		set {ShowRange = value;}
	}
	/// <summary>
	/// Enable also switches the collider, so a disabled tower receives no clicks.
	/// </summary>
	public bool Enable {
		get {return _isActive;}
		set {_isActive = value;
			collider.enabled = value;}
	}
	public bool ShowRange {
		get {return range.renderer.enabled;}
		set {SetRange();
			range.renderer.enabled = value;}
	}
	public bool EnemyInRange {
		get {return _enemyInRange;}
		set {_enemyInRange = value;}
	}
	public TDCreep Enemy {
		get {return _enemy;}
		// Every non-null assignment raises AttackEnemy, and Update makes one each frame a creep is
		// picked. Subclasses subscribe to the event in their Start.
		set {_enemy = value;
			if(value != null){
				EnemyInRange = true;
				AttackEnemy(value);
			} else EnemyInRange = false;
		}
	}
	public Collider[] allCreeps {
		get { return _allCreeps;}
		set { _allCreeps = value;} 
	}
	public int UpgradeLevel {
		get {return upgradeLevel;}
		set {upgradeLevel = value;}
	}
	#endregion
	
	public void Build (TDCell cell) {
		DataStorage.Instance.SelectedTower = this;
		// All steps are hidden so ConstructTower reveals them from nothing; the cell is kept so
		// DestroyTower can free it.
		foreach (Transform g in buildingSteps) g.gameObject.SetActive(false);
		Enable = false;
		transform.position = cell.transform.position;
		busyCell = cell;
		if(TowerBuild != null) TowerBuild(this);
		StartCoroutine ("ConstructTower");
	}
	 
	public void Destroy() {
		Enable = false;
		// Raised before the coroutine starts, while the tower still exists; subclasses unsubscribe
		// their handlers here.
		TowerDestroy(this);
		StartCoroutine("DestroyTower");
	}
	
	public void Upgrade(){
		Enable = false;
		StartCoroutine("UpgradeTower");
	}
	
	protected void Awake() {
		towerCount++;
		ID = DataStorage.Instance.ID;
		// Any exception from the lookup is swallowed and managerRef stays unset. Start's pool
		// lookups then fail the same way and leave the pools null.
		try {
			managerRef = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		} catch {}
	}
	
	protected void Start() {
		Enable = false;
		dist = Vector3.Distance(transform.position, Camera.main.transform.position);
		
		try{
			// The ammo pool is the child of poolAmmoRef named after this tower's type.
			poolAmmo = managerRef.poolAmmoRef.transform.FindChild(type.ToString()).GetComponent<ObjectPool>();
			poolEff = managerRef.poolEffRef.GetComponent<ObjectPool>();
			poolSoundEff =managerRef.poolSoundEffRef.GetComponent<ObjectPool>();
		} catch {}
	}
	
	void Update() {
		if(!Enable) return;
		
		// The sphere is centred half a unit off on x and z.
		Collider[] creepsTemp = Physics.OverlapSphere(transform.position + new Vector3(0.5f, 0, 0.5f), rangeInUnits, creepMask);
		if (creepsTemp.Length > 0) Enemy = GetCreep(creepsTemp);
		else {
			// The head tilt eases halfway back to rest each frame; Ice towers keep their tilt.
			if(type != DataStorage.TowerType.Ice) headRotateOnX.localRotation = Quaternion.Slerp(headRotateOnX.localRotation, Quaternion.identity, .5f);
			EnemyInRange = false;
		}
	}
	
	IEnumerator ConstructTower () {
		// The cost is deducted when construction starts, not when it finishes.
		DataStorage.Instance.CurrentLevel.resource.gold -= tower.resource.gold;
		DataStorage.Instance.CurrentLevel.resource.rock -= tower.resource.rock;
		DataStorage.Instance.CurrentLevel.resource.wood -= tower.resource.wood;
		SoundStorage.Instance.PlayMobile("tower_contruction",transform.FindChild("base").gameObject,SoundStorage.SoundType.Effect,true);
		buildTimeBar.ShowUpgradeBar(tower.skill.timeToBuild);
		
		// Example: timeToBuild 10 with 5 steps gives 2 s per step.
		float delay = tower.skill.timeToBuild / (float)buildingSteps.Length;
		for (int i = 0; i < buildingSteps.Length; i++) {
			// Trace with 5 steps: steps 1 to 3 each hide the one before, but step 4 leaves step 3
			// shown, so steps 3 and 4 end up visible together.
			if (i > 0 && i < buildingSteps.Length - 1) buildingSteps[i - 1].gameObject.SetActive(false);
			buildingSteps[i].gameObject.SetActive (true);
			yield return new WaitForSeconds(delay);
		}
		
		SoundStorage.Instance.PlayMobile("tower_finish_construction",transform.FindChild("base").gameObject,SoundStorage.SoundType.Effect,false);
		if(TowerFinishConstruction != null) TowerFinishConstruction(this);
		// This assignment also runs SetRange, giving rangeInUnits a value before Update starts
		// scanning.
		ShowRange = false;
		Enable = true;
	}
 
	IEnumerator DestroyTower() {
		if (DataStorage.Instance._selectedTowerEnum.TowerTD == this) DataStorage.Instance._selectedTowerEnum.IsSet = false;
		buildTimeBar.ShowDowngradeBar(tower.skill.timeToBuild);
		float delay = tower.skill.timeToBuild / (float)buildingSteps.Length;
		// Reverses construction: after each wait it shows the step below and hides the current
		// one, ending with every step hidden after timeToBuild.
		for(int i = buildingSteps.Length - 1; i >= 0; i--) {
			yield return new WaitForSeconds(delay);
			if(i > 0) buildingSteps[i - 1].gameObject.SetActive(true);
			buildingSteps[i].gameObject.SetActive (false);
		}
		busyCell.ActivateCell = true;
		DestroyImmediate (this.gameObject);
	}
	
	IEnumerator UpgradeTower() {
		ShowRange = false;
		float delay = tower.skill.timeToBuild;
		buildTimeBar.ShowUpgradeBar(delay);
		// buildingSteps[4] sinks to local y -0.6 over the first half of timeToBuild and returns to
		// 0 over the second half.
		iTween.MoveTo(buildingSteps[4].gameObject, iTween.Hash ("y", -0.6f, "time", delay/2,"islocal",true));
		yield return new WaitForSeconds(delay/2);
		iTween.MoveTo(buildingSteps[4].gameObject, iTween.Hash ("y", 0, "time", delay/2,"islocal",true));
		yield return new WaitForSeconds(delay/2);
		tower.upgradeLevel++;
		upgradeLevel++;
		ShowRange = true;
		Enable = true;
	}
	
	void OnMouseDown() {
		if (!Enable) return;
		DataStorage.Instance.SelectedTower = this;
	}
	
	void SetRange () {
		originOffset = new Vector3(transform.localScale.x/2, transform.localPosition.y, transform.localScale.z/2);
		// Example: range.current 250 gives rangeInUnits 2.5 and an indicator 5 units wide, since
		// the scale sets the diameter.
		rangeInUnits = tower.skill.range.current / 100f;
		range.localScale = new Vector3(rangeInUnits*2, 0.01f, rangeInUnits*2);
	}
	
	void OnDrawGizmos () {
		Gizmos.color = Color.black;
		Gizmos.DrawWireSphere(transform.position + originOffset, rangeInUnits);
	}
	
	TDCreep GetCreep (Collider[] colliderCreeps) {
		// wybiera jesk bierzemy pod uwage atak naziemny, powietrzny lub oba
		TDCreep creep = null;
		// Keeps the lowest ID among creeps whose attack type matches the tower's, or any creep if
		// the tower attacks Both; with none matching it stays null.
		int lowestID = int.MaxValue;
		allCreeps = colliderCreeps;
		foreach (Collider col in colliderCreeps) {
			TDCreep tempCreep = col.GetComponent<TDCreep>();
			if(tempCreep.ID < lowestID && (tower.skill.attack == tempCreep.creep.attack || tower.skill.attack == DataStorage.AttackType.Both)) {
				creep = tempCreep;
				lowestID = tempCreep.ID;
			}
		}		
		
		// A pick whose type is listed in exceptions yields null rather than the next candidate, so
		// the tower does not attack that frame.
		if(exceptions.Length > 0 && creep != null) foreach(TDCreep.Type type in exceptions) {
			if(creep != null && creep.type == type) {
				creep = null;
				break;
			}
		}
		
		return creep;
	}
	
	void HighlightBase (bool state) {
		// Lerp with t equal to 1 returns its second colour, so this branch sets plain red and the
		// else branch plain white.
		if(state) buildingSteps[3].renderer.material.color = Color.Lerp(Color.white,Color.red,1f);
		else buildingSteps[3].renderer.material.color = Color.Lerp(Color.red,Color.white,1f);
	}
	
	public void Stop() {
		Enable = false;
	}
}
