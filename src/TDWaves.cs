/*
 * Creates waves on a timer. The gap between waves is DelayBetweenCreeps times NumOfCreeps plus
 * DelayBetweenWaves. For example, 2 × 10 + 5 gives a wave every 25 seconds. Each new wave's creep
 * type comes from wavesOfTypes and creepTypes, or at random once past the last listed wave. Every
 * RateBossWave-th wave is a single boss. DestroyedWave from each wave is forwarded, and ExistWave
 * is cleared.
 */
using UnityEngine;

public class TDWaves : MonoBehaviour {
	
	public TDWave wavePrefab;
	public LevelManager managerRef;
	
	private TDCreep.Type creepType;
	
	private bool _existWave = false;
	public bool ExistWave {
		get{ return _existWave; }
	}
	
	private TDWave cWave;
	
	private bool _loop = true;
	public bool Loop {
		get{ return _loop; }
		set{ _loop = value; }
	}
	
	public delegate void destroyed(TDWave _wave);
	public event destroyed DestroyedWave;
	
	public void StartWave(){
		if(ExistWave) return;
		// The gap is counted in whole seconds because every factor is an int.
		int countDelay = managerRef.DelayBetweenCreeps * managerRef.NumOfCreeps + managerRef.DelayBetweenWaves;
		if(_loop){
			InvokeRepeating("New", 1f, countDelay);
		}else{
			Invoke("New", 1f);
		}
	}
	
	public void Stop(){
		CancelInvoke("New");
		_existWave = false;
	}
	
	public void New(){
		cWave = Instantiate(wavePrefab, Vector3.zero, Quaternion.identity) as TDWave;
		cWave.transform.parent = transform;
		cWave.managerRef = managerRef;
		cWave.DestroyedWave += HandleDestroyedWave;
		
		for(int i = 0; i < managerRef.wavesOfTypes.Length; i++){
			// Instantiate has already run the new wave's Awake, so waveCount here equals the new
			// wave's index.
			if(managerRef.wavesOfTypes[i] == TDWave.waveCount){
				// creepType is a field, so a type set at a listed wave stays in use for later
				// waves. With wavesOfTypes {1,4}, waves 1–3 use creepTypes[0], wave 4 uses
				// creepTypes[1], and wave 5 onward is random.
				creepType = managerRef.creepTypes[i];
			}
		}
		
		if(managerRef.wavesOfTypes.Length == 0 || TDWave.waveCount > managerRef.wavesOfTypes[managerRef.wavesOfTypes.Length - 1]){
			creepType = managerRef.creepTypes[Random.Range(0, managerRef.creepTypes.Length)];
		}
		
		// With RateBossWave 5, waves 5, 10 and 15 are bosses.
		if(cWave.index % managerRef.RateBossWave != 0){
			cWave.GetComponent<TDWave>().StartWave(managerRef.NumOfCreeps, managerRef.DelayBetweenCreeps, creepType, DataStorage.MobType.Mob);
		}else{
			cWave.GetComponent<TDWave>().StartWave(1, managerRef.DelayBetweenCreeps, creepType, DataStorage.MobType.Boss);
		}

		DataStorage.Instance.lastWave = cWave;
		
		// The sound name is the lowercase creep type followed by "_wave".
		SoundStorage.Instance.PlayMobile(creepType.ToString().ToLower() + "_wave", cWave.gameObject, SoundStorage.SoundType.Effect, false);
		
		_existWave = true;
	}
	
	private void HandleDestroyedWave(TDWave _wave){
		if(DestroyedWave != null){
			DestroyedWave(_wave);
		}
		_existWave = false;
		_wave.DestroyedWave -= HandleDestroyedWave;
	}
	
	/// <summary>
	/// Disables the town base, cancels spawning and the wave timer, then calls Die on every object
	/// tagged Creep.
	/// </summary>
	public void DestroyWave(){
		LevelManager.Instance.townBaseRef.Enable = false;
		if(cWave != null) cWave.StopGeneratingCreeps();
		Stop();
		
		GameObject[] creeps = GameObject.FindGameObjectsWithTag("Creep");
		
		foreach(GameObject _creep in creeps){
			if(_creep.GetComponent<TDCreep>() != null) _creep.GetComponent<TDCreep>().Die();
		}
	}
	
	/// <summary>
	/// Does the same as DestroyWave but calls Stop on the creeps instead of killing them.
	/// </summary>
	public void StopWave(){
		LevelManager.Instance.townBaseRef.Enable = false;
		if(cWave != null) cWave.StopGeneratingCreeps();
		Stop();
		
		GameObject[] creeps = GameObject.FindGameObjectsWithTag("Creep");
		
		foreach(GameObject _creep in creeps){
			if(_creep.GetComponent<TDCreep>() != null) _creep.GetComponent<TDCreep>().Stop();
		}
	}
}
