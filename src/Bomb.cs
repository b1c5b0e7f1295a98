using UnityEngine;

public class Bomb : TDAmmo
{
	private float _range = -1;
	private int creepMask = 1 << 10;
		
	public float range{
		get{
			return _range;	
		}
		set{
			// Stored as value / 100, so setting 250 gives a sphere radius of 2.5.
			_range = value/100;
		}
	}
		
	/*
	 *	When ammo hit target
	 *  Create an explode effect and stop it,
	 *  and drop ammo from visible objects
	 */
	protected override void HitTarget(){	
		poolAmmo.Add (transform);
		poolEff.Add((Instantiate(explodeEff, target.triggerPoint, transform.rotation) as Transform), true);
		
		isVisible = false;
		isHitting = true;
		
		HitCreeps (); 
	}
	
	/*
	 * Hitting creeps then in range this ammo
	*/									
	private void HitCreeps(){
		// Only layer-10 colliders are gathered; each must carry a TDCreep, and dead ones are
		// skipped.
		Collider[] cols = Physics.OverlapSphere (transform.position + new Vector3(0.5f,0,0.5f), range, creepMask);
		
		if(cols.Length == 0) return;
		
		foreach(Collider col in cols){
			if(col.GetComponent<TDCreep>().isAlive){
				col.GetComponent<TDCreep>().Hit(damage);	
			}			
		}
	}	
}
