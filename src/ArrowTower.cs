/*
 * Shoots arrows at each creep reported through AttackEnemy, with the same cooldown as the other
 * projectile towers. cTime stores the time of the last shot, and zero means the tower can fire.
 * LateUpdate clears cTime after tower.skill.fireRate.current seconds. Each arrow is taken from
 * poolAmmo, or a new prefab copy is made when the pool is empty. The arrow then gets the pools,
 * the current damage and the target.
 */
using UnityEngine;

public class ArrowTower : TDTower {
	
	private float cTime;
	
	private void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerArrow;
	}
	
	void Start(){
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		base.Start();
	}
	
	private void HandleAttackEnemy(TDCreep creep) {
		headRotateOnY.eulerAngles = new Vector3(0, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0);
		headRotateOnX.LookAt(creep.triggerPoint);
		
		// Draws an aiming line that shows only in the editor's scene view.
		Debug.DrawLine(headTriggerPoint.transform.position, creep.triggerPoint);
		if(cTime == 0f){
			Transform _ammoClone;
			
			if(poolAmmo.Length == 0){
				_ammoClone = Instantiate(prefabAmmo) as Transform;
			}else{
				_ammoClone = poolAmmo.New();
			}
			
			cTime = Time.time;
			Shoot(creep, _ammoClone.GetComponent<Arrow>());
		}
	}
	
	#region HANDLE DESTROY TOWER
	private void HandleTowerDestroy(TDTower tower){
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}
	#endregion HANDLE DESTROY TOWER
	
	private void Shoot(TDCreep _creep, Arrow _arrow){
		// Unlike the other towers, this activates the arrow before placing it at headTriggerPoint
		// and filling its fields.
		_arrow.gameObject.SetActive(true);
		GameObject clipGO = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		SoundStorage.Instance.PlayMobile("shoot_arrow", clipGO, SoundStorage.SoundType.Effect, false);
		_arrow.transform.position = headTriggerPoint.position;
		_arrow.transform.rotation = headTriggerPoint.rotation;
		_arrow.poolAmmo = poolAmmo;
		_arrow.poolEff = poolEff;
		_arrow.damage = tower.skill.damage.current;
		_arrow.target = _creep;
	}
	
	/// <summary>
	/// Resets cTime to zero once more than fireRate seconds have passed since the last shot.
	/// </summary>
	private void LateUpdate() {
		if(cTime > 0f && tower.skill.fireRate.current + cTime < Time.time){
			cTime = 0;
		}
	}
}
