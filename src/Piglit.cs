/*
 * Piglit creep that loads its creep data from DataStorage on Awake.
 */
using UnityEngine;

public class Piglit : TDCreep {
    void Awake()
    {
        creep = DataStorage.Instance.CreepPiglit;
    }
}
