/*
 * Ammo that chases its target each frame, hits it once within a squared distance of 0.02, then
 * returns to the pool and leaves an explosion effect with a fixed 90-degree X rotation.
 */
using UnityEngine;

public class Splash : TDAmmo {
		
	public override void Update(){
		if(target == null){
				return;
		}
		
		if(isVisible){
			if(target.isAlive){
				if(!isHitting){
						transform.LookAt(target.origin.position - new Vector3(0,0.3f,0));
				}
				
				// Uses velocity as a per-frame Lerp fraction, unscaled by Time.deltaTime.
				transform.position = Vector3.Lerp(transform.position, target.triggerPoint, velocity);		
				
				if((target.triggerPoint - transform.position).sqrMagnitude < 0.02f){
						HitTarget();
				}			
			}else{
				poolAmmo.Add (transform);
				isVisible = false;
			}
		}
	}
	
	
	private void HitTarget(){						
		if(target.isAlive){
			target.Hit(damage);	
		}
		
		poolAmmo.Add (transform);
		
		poolEff.Add((Instantiate(explodeEff, target.triggerPoint, Quaternion.Euler(90,0,0)) as Transform), true);

		isVisible = false;
		isHitting = true;
	}
}
