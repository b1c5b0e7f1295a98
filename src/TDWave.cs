/*
 * Spawns the creeps of one wave. Awake counts the wave in the static waveCount and uses that count
 * as its index. StartWave picks the pool, prefab and texture for the creep type. It then schedules
 * CreateCreep, repeatedly for a Mob wave or once for a Boss wave. Each creep is placed under this
 * object. When all creeps have been spawned and no child remains, LateUpdate raises DestroyedWave
 * and destroys the wave.
 */
using UnityEngine;

public class TDWave : MonoBehaviour {
	
	public Transform[] prefabCreeps;
	public int index = -1;
	public TDCreep.Type type;
	public LevelManager managerRef;
	public ObjectPool poolCreepRef;
	
	private Transform selectedPrefabCreep;
	private int counterCreep = 0;
	private GameObject[] paths;
	private int numOfCreeps = -1;
	private int delayBetweenCreeps = -1;
	private int thisCounterCreep = -1;
	private DataStorage.MobType mobType;
	
	private bool canCheckCreepNum = false;
	
	private Texture2D creepTexture;
	
	private bool _stop = false;
	
	public delegate void destroyed(TDWave _wave);
	public event destroyed DestroyedWave;
	
	public static int waveCount = 0;
	
	public int NumOfCreeps {
		get{ return numOfCreeps; }
		set{
			numOfCreeps = value;
			// thisCounterCreep counts the creeps still to spawn and goes down by one in
			// CreateCreep.
			thisCounterCreep = value;
		}
	}
	
	public int DelayBetweenCreeps {
		get{ return delayBetweenCreeps; }
		set{ delayBetweenCreeps = value; }
	}
	
	public void StartWave(int _numOfCreeps, int _delayBetweenCreeps, TDCreep.Type _type, DataStorage.MobType _mobType){
		// The pool is the child of the manager's pool object named after the creep type.
		poolCreepRef = managerRef.poolCreepRef.transform.FindChild(_type.ToString()).GetComponent<ObjectPool>();
		
		canCheckCreepNum = false;
		
		// If more than one prefab matches the type, the last match wins.
		foreach(Transform _creep in prefabCreeps){
			if(_creep.GetComponent<TDCreep>().type == _type){
				selectedPrefabCreep = _creep;
			}
		}
		
		type = _type;
		mobType = _mobType;
		NumOfCreeps = _numOfCreeps;
		DelayBetweenCreeps = _delayBetweenCreeps;
		
		// Random.Range with int bounds excludes its maximum, so a type value of 2 picks texture 8,
		// 9 or 10.
		if(_type != TDCreep.Type.Ice) creepTexture = managerRef.creepsTextures[(int)_type * 4 + Random.Range(0, 3)];
		
		if(_mobType == DataStorage.MobType.Mob) InvokeRepeating("CreateCreep", 1f, _delayBetweenCreeps);
		else Invoke("CreateCreep", 1f);
	}
	
	public void StopGeneratingCreeps(){
		// Any exception from CancelInvoke is ignored.
		try{
			CancelInvoke("CreateCreep");
		}catch{}
	}
	
	public bool Stop{
		get{ return _stop; }
		set{ _stop = value; }
	}
	
	private void DestroyWave(){
		DataStorage.Instance.destroyedWave = index;
		if(DestroyedWave != null){
			DestroyedWave(this);
		}
		Destroy(gameObject);
	}
	
	private void EndWave(){
		// Stops the repetition while the last creep is being spawned. With 5 creeps, the stop
		// happens on the call where counterCreep is 4.
		if(counterCreep == NumOfCreeps - 1){
			CancelInvoke("CreateCreep");
		}
	}
	
	private void Awake() {
		DataStorage.Instance.IncreaseLifeCreep();
		waveCount++;
		index = waveCount;
		name = "Wave_"+index;
		paths = GameObject.FindGameObjectsWithTag("Path");
	}
	
	private void LateUpdate() {
		// canCheckCreepNum keeps the wave from being destroyed before its first creep exists,
		// while it still has no children.
		if(canCheckCreepNum && transform.childCount == 0 && thisCounterCreep == 0){
			DestroyWave();
		}
	}
	
	private void CreateCreep(){
		// Each creep follows a randomly chosen object tagged Path.
		TDPath _path = paths[Random.Range(0, paths.Length)].GetComponent<TDPath>();
		
		Transform _creep;
		
		if(poolCreepRef.Length > 0){
			_creep = poolCreepRef.New();
		}else{
			_creep = Instantiate(selectedPrefabCreep) as Transform;
		}
		
		_creep.name = selectedPrefabCreep.GetComponent<TDCreep>().type.ToString() + "_" + counterCreep;
		_creep.parent = transform;
		_creep.GetComponent<TDCreep>().managerRef = managerRef;
		_creep.GetComponent<TDCreep>().poolRef = poolCreepRef;
		_creep.GetComponent<TDCreep>().pathToFollow = _path;
		_creep.GetComponent<TDCreep>().wave = this;
		_creep.GetComponent<TDCreep>().mobType = mobType;
		// Reset is called after all fields are set, so the creep starts with this wave's path,
		// pool and mob type.
		_creep.GetComponent<TDCreep>().Reset();
		
		EndWave();
		counterCreep++;
		thisCounterCreep--;
		
		canCheckCreepNum = true;
	}
}
