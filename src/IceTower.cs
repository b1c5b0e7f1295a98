/*
 * Slows creeps through an area effect instead of a projectile. When construction finishes, a
 * particle effect is created above the tower and registered in poolEff. On every attack report,
 * the head spins and each collider in allCreeps is frozen. LateUpdate plays the effect while an
 * enemy is in range and the tower is enabled, and stops it otherwise. The destroy handler removes
 * the effect object.
 */
using UnityEngine;

public class IceTower : TDTower {
	
	public ParticleSystem attackEffPrefab;
	
	private float cTime;
	
	private int rotSpeed = 1000;
	private float heightOffset = 1.6f;
	private ParticleSystem effect;
	
	private void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerIce;
	}
	
	protected void Start(){
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		TowerFinishConstruction += HandleTowerFinishConstruction;
		base.Start();
	}
	
	#region PRIVATE METHODS
	private void HandleTowerFinishConstruction (TDTower tower) {
		// The effect sits at an offset of (0.5, 1.6, 0.5) from the tower position.
		effect = Instantiate(attackEffPrefab, transform.position + new Vector3(0.5f, heightOffset, 0.5f), Quaternion.identity) as ParticleSystem;
		effect.playOnAwake = true;
		
		GameObject clipGO = poolSoundEff.NewSoundGO(effect.transform.position);
		SoundStorage.Instance.PlayMobile("shoot_ice", clipGO, SoundStorage.SoundType.Effect, false);
		
		poolEff.Add(effect.transform, true);
	}
	
	private void HandleAttackEnemy(TDCreep creep) {
		// The head spins at rotSpeed degrees per second, about 16.7 degrees per frame at 60 frames
		// per second.
		headRotateOnY.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
		headTriggerPoint.LookAt(creep.origin, Vector3.up);
		
		// Freezes every creep in allCreeps, not only the one passed in.
		foreach(Collider col in allCreeps){
			col.GetComponent<TDCreep>().Freeze();
		}
	}
	
	#region HANDLE DESTROY TOWER
	private void HandleTowerDestroy(TDTower tower){
		if(effect != null) Destroy(effect.gameObject);
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}
	#endregion HANDLE DESTROY TOWER
	
	private void LateUpdate() {
		if(cTime > 0f && tower.skill.fireRate.current + cTime < Time.time){
			cTime = 0;
		}
		
		// The effect runs only while EnemyInRange and Enable are both true.
		if(EnemyInRange && Enable){
			if(!effect.isPlaying){
				effect.Play();
			}
		}else{
			if(effect != null && effect.isPlaying){
				effect.Stop();
			}
		}
	}
	#endregion PRIVATE METHODS
}
