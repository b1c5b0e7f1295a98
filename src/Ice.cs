/*
 * Loads the Ice creep data and passes skinColors on as iceColors.
 */
using UnityEngine;

public class Ice : TDCreep {
	public Color[] skinColors;
	
	void Awake(){
		creep 		= DataStorage.Instance.CreepIce;	

		iceColors	= skinColors;
	}
}
