/*
 * Damages creeps that reach the town gate. Each LateUpdate finds the "gate" object and collects
 * creeps on layer 10 within 0.5 units. For each live creep it shakes the gate and calls
 * MakeDamage.
 */
using UnityEngine;

public class TDTownDoor : MonoBehaviour {
	private int creepMask = 1 << 10;
	private Transform door;
	
	void Start () {
		// Only this object's position is used, so it is hidden and its collider and rigidbody are
		// removed.
		renderer.enabled = false;
		Destroy(collider);
		Destroy(rigidbody);
	}
	
	void LateUpdate() {	
		if(GameObject.Find("gate") == null) {
			Debug.LogWarning("gate dosen't exist");
			return;
		}
		if(door == null) door = GameObject.Find("gate").transform;
		
		Collider[] creeps = Physics.OverlapSphere (transform.position, 0.5f, creepMask);
		foreach (Collider creep in creeps) {
			DamageBase(creep.GetComponent<TDCreep>());
		}
	}
	
	void DamageBase(TDCreep creep) {
		if(!creep.isAlive) return;
		// Creeps other than Mob shake the gate twice as hard.
		if(creep.mobType == DataStorage.MobType.Mob) iTween.ShakeRotation (door.gameObject, iTween.Hash ("amount", new Vector3(10f, 3f, 3f), "time", .5f,"easetype",iTween.EaseType.easeInBounce));
		else iTween.ShakeRotation (door.gameObject, iTween.Hash ("amount", new Vector3(20f, 6f, 6f), "time", .5f,"easetype",iTween.EaseType.easeInBounce));
		creep.MakeDamage();
		
		SoundStorage.Instance.PlayMobile("town_door_hit",gameObject,SoundStorage.SoundType.Effect,false);
	}
}
