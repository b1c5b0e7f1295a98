/*
 * A tower that fires pooled Bomb objects. Awake binds the siege tower data, and Start names the
 * object and subscribes to the base class's attack and destroy events. Each attack event aims the
 * head at the creep and fires when the cooldown stored in cTime allows.
 */
using UnityEngine;

public class SigeTower : TDTower {
	/// <summary>
	/// Cooldown stamp: 0 means ready to fire, otherwise it holds the time of the last shot;
	/// LateUpdate clears it once fireRate.current seconds have passed.
	/// </summary>
	float cTime;
	
	void Awake() {
		base.Awake();
		tower = DataStorage.Instance.TowerSige;
	}

	protected void Start () {
		name = "Tower_" + tower.type.ToString() + "_" + ID;
		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		base.Start();
	}
	
	void HandleAttackEnemy (TDCreep creep)
	{	
		// The Y pivot turns only in yaw toward the creep, while the X pivot looks straight at its
		// trigger point.
		headRotateOnY.eulerAngles = new Vector3(0f, Quaternion.LookRotation(creep.triggerPoint-transform.position).eulerAngles.y, 0f);
		headRotateOnX.LookAt(creep.triggerPoint);
		Debug.DrawLine(headTriggerPoint.transform.position, creep.origin.position);
		// Fires only when cooled down; if the pool is empty, a fresh copy of prefabAmmo is
		// instantiated instead.
		if (cTime == 0f) {
			Transform poolGo;
			if (poolAmmo.Length == 0) poolGo = Instantiate (prefabAmmo) as Transform;
			else poolGo = poolAmmo.New ();
			cTime = Time.time;
			Shoot (creep, poolGo.GetComponent<Bomb> ());
		}
	}
	
	void Shoot(TDCreep _creep, Bomb _bomb) {
		GameObject soundEff = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		
		SoundStorage.Instance.PlayMobile("shoot_bomb",soundEff,SoundStorage.SoundType.Effect,false);
		_bomb.transform.position = headTriggerPoint.position;
		_bomb.transform.rotation = headTriggerPoint.rotation;
		_bomb.range = tower.skill.range.current;
		_bomb.poolAmmo = poolAmmo;
		_bomb.poolEff = poolEff;
		_bomb.damage = tower.skill.damage.current;
		_bomb.target = _creep;
		// Activated last so the bomb starts with its target, damage, range and pools already set.
		_bomb.gameObject.SetActive (true);
	}
	
	void HandleTowerDestroy (TDTower tower)
	{
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}
	
	void LateUpdate() {
		// Example: with fireRate.current 1.5 and a shot at time 10.0, cTime resets on the first
		// frame after 11.5.
		if(cTime > 0 && tower.skill.fireRate.current + cTime < Time.time) cTime = 0;
	}
}
