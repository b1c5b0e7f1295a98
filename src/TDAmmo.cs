using UnityEngine;
 
/*
 * Main script for ammo to move in target from turret point
*/
 
public class TDAmmo : MonoBehaviour {
	public Transform	explodeEff;
	public ObjectPool	poolAmmo;
	public ObjectPool	poolEff;
	
	public TDCreep 		target;
	
	private bool _isVisible;
	private bool _isHitting;
	private int _damage 	= -1;
	private float _velocity	= 10;

	// Property
	public int damage{
		get{
			return _damage;
		}
		set{
			_damage = value;
		}
	}
	public float velocity{
		get{
			return _velocity;
		}
		set{
			_velocity = value;
		}
	}
	public bool isVisible{
		get{
			return _isVisible;
		}
		set{
			_isVisible = value;	
			// Visibility drives the GameObject's active state; OnEnable sets it back to true
			// whenever the object is reactivated.
			gameObject.SetActive(value);
		}
	}
	public bool isHitting{
		get{
			return _isHitting;
		}
		set{
			_isHitting = value;	
		}
	}
	
	void OnEnable(){
		isVisible = true;
		isHitting = false;
	}
	
	/*
	 * Monitors whether the ammo to move in direction of moving creep
	 * for less than a pike distance when ammo is lost exit from the game
	*/
	public virtual void Update(){
		if(target == null){
			return;
		}
		
		if(isVisible){
			if(target.isAlive){
				if(!isHitting){
					transform.LookAt(target.triggerPoint);
				}
				
				// With velocity 10 at 60 fps, t is about 0.17, so each frame closes a sixth of the
				// remaining gap and never reaches it exactly.
				transform.position = Vector3.Lerp(transform.position, target.triggerPoint, Time.deltaTime*velocity);
		
				// A sqrMagnitude of 0.02 means within about 0.14 units; the threshold is needed
				// because Lerp only approaches the target.
				if((target.triggerPoint - transform.position).sqrMagnitude < 0.02f){
						HitTarget();
				}							
			}
			else{
				poolAmmo.Add (transform);
				isVisible = false;
			}			
		}
	}
	
	/*
	 *	When ammo hit target
	 *  Create an explode effect and stop it,
	 *  and drop ammo from visible objects
	*/
	protected virtual void HitTarget(){						
		if(target.isAlive){
			target.Hit(damage);	
		}
		
		poolAmmo.Add (transform);
		
		poolEff.Add((Instantiate(explodeEff, target.triggerPoint, transform.rotation) as Transform), true);
			
		isVisible = false;
		isHitting = true;
	}
}
