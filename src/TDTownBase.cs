/*
 * Groups the four town buildings. Enable shows or hides them together, and a handler on
 * DataStorage's SelectionBuilding event shows the workshop panel while the workshop is the
 * selected building and hides it for any other building.
 */
using UnityEngine;

public class TDTownBase : MonoBehaviour {
	public TDBuilding WorkShoop;
	public TDBuilding StoneMine;
	public TDBuilding LumberMill;
	public TDBuilding TownHall;
	public SUIRoot suiRef;
	
	public int Life {
		get {return DataStorage.Instance.CurrentLevel.townLife.current;}
	}
	
	public bool Enable {
		get {
			// A bool hashes to 1 for true and 0 for false, so the product is nonzero only when all
			// four buildings are visible.
			if(WorkShoop.Visible.GetHashCode() *StoneMine.Visible.GetHashCode() *LumberMill.Visible.GetHashCode() *TownHall.Visible.GetHashCode() == 0) return false;
			return true;
		}
		set {
			WorkShoop.Visible = value;
			StoneMine.Visible = value;
			LumberMill.Visible = value;
			TownHall.Visible = value;
		}
	}
	
	void Awake() {
		Enable = false;
	}
	
	void Start() {
		DataStorage.Instance.SelectionBuilding += HandleSelectionBuilding;
	}
	
	void HandleSelectionBuilding (TDBuilding building)
	{
		// A null selection leaves the panel as it is.
		if(building == null) return;
		
		if(building.type == DataStorage.TownBuilding.WorkShop) 
			suiRef.workshopRef.ShowWithMotion();
		else 
			suiRef.workshopRef.HideWithMotion();
	}
	
	void OnDestroy() {
		DataStorage.Instance.SelectionBuilding -= HandleSelectionBuilding;
	}
}
