/*
 * A tower that fires pooled Splash objects, following the same flow as SigeTower. It binds the
 * water tower data, subscribes to the base attack and destroy events, aims at each attacked creep
 * and fires when the cooldown in cTime allows.
 */
using UnityEngine;

public class WaterTower : TDTower {
	/// <summary>
	/// 0 means ready to fire; otherwise it holds the time of the last shot, which LateUpdate clears
	/// after fireRate.current seconds.
	/// </summary>
	private float cTime;
	
	void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerWater;
	}
	
	protected void Start () {
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		base.Start();
	}
	
	void HandleAttackEnemy (TDCreep creep)
	{	
		headRotateOnY.eulerAngles = new Vector3(0f, Quaternion.LookRotation(creep.triggerPoint-transform.position).eulerAngles.y, 0f);
		headRotateOnX.LookAt(creep.triggerPoint);
		Debug.DrawLine(headTriggerPoint.transform.position, creep.origin.position);
		if (cTime == 0f) {
			Transform poolGo;
			// With an empty pool a new copy of prefabAmmo is instantiated; otherwise a pooled
			// object is reused.
			if (poolAmmo.Length == 0) poolGo = Instantiate (prefabAmmo) as Transform;
			else poolGo = poolAmmo.New ();
			cTime = Time.time;
			Shoot (creep, poolGo.GetComponent<Splash> ());
		}
	}
	
	void Shoot(TDCreep _creep, Splash _splash) {
		GameObject soundEff = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		
		SoundStorage.Instance.PlayMobile("shoot_water",soundEff,SoundStorage.SoundType.Effect,false);
		_splash.transform.position = headTriggerPoint.position;
		_splash.transform.rotation = headTriggerPoint.rotation;
		// Unlike Bomb, a Splash is given no range. It receives the pools and is activated last,
		// after its target and damage are set.
		_splash.poolAmmo = poolAmmo;
		_splash.poolEff = poolEff;
		_splash.damage = tower.skill.damage.current;
		_splash.target = _creep;
		_splash.gameObject.SetActive (true);
	}
	
	void HandleTowerDestroy (TDTower tower)
	{
		AttackEnemy -= HandleAttackEnemy;
		// Both handlers come off when the tower is destroyed, so the events drop their references
		// to this instance.
		TowerDestroy -= HandleTowerDestroy;
	}
	
	void LateUpdate() {
		if(cTime > 0 && tower.skill.fireRate.current + cTime < Time.time) cTime = 0;
	}
}
