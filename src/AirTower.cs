/*
 * Aims the tower head at each creep reported through AttackEnemy and fires at most one rocket per
 * fire-rate interval. cTime holds the time of the last shot, and zero means the tower is ready.
 * LateUpdate clears cTime once the interval has passed. For example, with a fire rate of 1.5 and a
 * shot at time 10, the next rocket can leave only after time 11.5. Start subscribes the handlers
 * before calling base.Start.
 */
using UnityEngine;

public class AirTower : TDTower {
	
	private float cTime;
	
	private void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerAir;
	}
	
	protected void Start(){
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		base.Start();
	}
	
	#region PRIVATE METHODS
	private void HandleAttackEnemy(TDCreep creep) {
		// Yaw uses only the Y angle of the line to the creep, so this part turns flat while
		// headRotateOnX pitches toward the target.
		headRotateOnY.eulerAngles = new Vector3(0, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0);
		headRotateOnX.LookAt(creep.triggerPoint);
		if(cTime == 0f){
			Transform _ammoClone;
			
			// An empty pool falls back to a new copy of the prefab.
			if(poolAmmo.Length == 0){
				_ammoClone = Instantiate(prefabAmmo) as Transform;
			}else{
				_ammoClone = poolAmmo.New();
			}
			
			cTime = Time.time;
			Shoot(creep, _ammoClone.GetComponent<Rocket>());
		}
	}
	
	#region HANDLE DESTROY TOWER
	/// <summary>
	/// Unsubscribes both handlers so a destroyed tower no longer reacts to attack events.
	/// </summary>
	private void HandleTowerDestroy(TDTower tower){
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}
	#endregion HANDLE DESTROY TOWER
	
	private void Shoot(TDCreep _creep, Rocket _rocket){
		GameObject clipGO = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		SoundStorage.Instance.PlayMobile("shoot_rocket", clipGO, SoundStorage.SoundType.Effect, false);
		_rocket.transform.position = headTriggerPoint.position;
		_rocket.transform.rotation = headTriggerPoint.rotation;
		_rocket.poolAmmo = poolAmmo;
		_rocket.poolEff = poolEff;
		_rocket.damage = tower.skill.damage.current;
		_rocket.target = _creep;
		// The rocket is activated last, after its position, pools, damage and target are set.
		_rocket.gameObject.SetActive(true);
	}
	
	void LateUpdate(){
		if(cTime > 0f && tower.skill.fireRate.current + cTime < Time.time){
			cTime = 0;
		}
	}
	#endregion PRIVATE METHODS
}
