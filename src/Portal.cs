/*
 * Portal is a TDCreep subclass that adds nothing of its own.
 */
using UnityEngine;

public class Portal : TDCreep {
	
}
