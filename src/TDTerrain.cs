/*
 * Clicking the terrain clears any selected cell, tower and building in DataStorage, so nothing
 * stays selected.
 */
using UnityEngine;

public class TDTerrain : MonoBehaviour {
	
	private void OnMouseDown() {
		if(DataStorage.Instance.SelectedCell != null){
			DataStorage.Instance.SelectedCell = null;
		}
		if(DataStorage.Instance.SelectedTower != null){
			DataStorage.Instance.SelectedTower = null;
		}
		if(DataStorage.Instance.SelectedBuilding != null){
			DataStorage.Instance.SelectedBuilding = null;
		}
	}
}
