/*
 * Sets this creep's data to DataStorage's Dragoon entry and its altitude to 0.5.
 */
using UnityEngine;

public class Dragoon : TDCreep {
	void Awake(){
		creep 		= DataStorage.Instance.CreepDragoon;
		altitude 	= 0.5f;		
	}
}
