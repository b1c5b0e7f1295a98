/*
 * Enigma creep that loads its creep data from DataStorage on Awake.
 */
using UnityEngine;

public class Enigma : TDCreep {
	void Awake () 
    {
        creep = DataStorage.Instance.CreepEnigma;
    }
}
