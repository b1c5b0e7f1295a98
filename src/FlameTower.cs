/*
 * Fires fireballs at creeps reported through AttackEnemy, one per fire-rate interval. Creeps of
 * type Fire are ignored completely: the tower neither aims at them nor shoots. cTime holds the
 * time of the last shot, with zero meaning ready, and LateUpdate clears it after the interval.
 * Each fireball is taken from poolAmmo or made from the prefab. It gets the pools, the current
 * damage and the target, and it is activated after its position is set.
 */
using UnityEngine;

public class FlameTower : TDTower {
	
	private float cTime;
	
	private void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerFlame;
	}
	
	protected void Start(){
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		base.Start();
	}
	
	#region PRIVATE METHODS
	private void HandleAttackEnemy(TDCreep creep) {
		// The return comes before aiming, so the head stays still while only Fire creeps are
		// reported.
		if(creep.type == TDCreep.Type.Fire) return;
		
		headRotateOnY.eulerAngles = new Vector3(0, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0);
		headRotateOnX.LookAt(creep.triggerPoint);
		
		// Editor-only line toward the creep's origin, not its trigger point.
		Debug.DrawLine(headTriggerPoint.transform.position, creep.origin.position);
		if(cTime == 0f){
			Transform _ammoClone;
			
			if(poolAmmo.Length == 0){
				_ammoClone = Instantiate(prefabAmmo) as Transform;
			}else{
				_ammoClone = poolAmmo.New();
			}
			
			cTime = Time.time;
			Shoot(creep, _ammoClone.GetComponent<FireBall>());
		}
	}
	
	#region HANDLE DESTROY TOWER
	private void HandleTowerDestroy(TDTower tower){
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}
	#endregion HANDLE DESTROY TOWER
	
	/// <summary>
	/// Plays the fire sound from a pooled sound object at the muzzle position.
	/// </summary>
	private void Shoot(TDCreep _creep, FireBall _fireBall){
		GameObject clipGO = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		SoundStorage.Instance.PlayMobile("shoot_fire", clipGO, SoundStorage.SoundType.Effect, false);
		_fireBall.transform.position = headTriggerPoint.position;
		_fireBall.transform.rotation = headTriggerPoint.rotation;
		_fireBall.poolAmmo = poolAmmo;
		_fireBall.poolEff = poolEff;
		_fireBall.damage = tower.skill.damage.current;
		_fireBall.target = _creep;
		_fireBall.gameObject.SetActive(true);
	}
	
	void LateUpdate(){
		if(cTime > 0f && tower.skill.fireRate.current + cTime < Time.time){
			cTime = 0;
		}
	}
	#endregion PRIVATE METHODS
}
