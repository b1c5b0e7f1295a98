/*
 * The workshop building. Clicking it recomputes, for the town hall, stone mine and lumber mill,
 * the yield each would have after an upgrade and the cost of that upgrade, then runs the usual
 * TDBuilding selection. TDBuilding.Upgrade later copies the stored yield into amountOfResource.
 * Its own Start and Update replace TDBuilding's, so it is enabled at once and neither generates a
 * resource nor runs an upgrade timer.
 */
using UnityEngine;

public class TDWorkShoop : TDBuilding {
	// Use this for initialization
	void Start () {
		Enable = true;
		building = DataStorage.Instance.WorkShop;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RecalculateNeedsForUpgrade() {
		// Yields are computed first, because the costs are derived from amountOfResourceUpgrade.
		CalculatedValuesAfterUpgrade();
		CalculatedNeedsForUpgrade();
	}
	
	/// <summary>
	/// calculated values after upgrade
	/// </summary>
	private void CalculatedValuesAfterUpgrade() {
		// Example: a town hall yielding 10 with Workshop.gold 5 gets an upgraded yield of 15.
		townBaseRef.TownHall.building.amountOfResourceUpgrade = townBaseRef.TownHall.building.amountOfResource + DataStorage.Instance.Workshop.gold;
		townBaseRef.StoneMine.building.amountOfResourceUpgrade = townBaseRef.StoneMine.building.amountOfResource + DataStorage.Instance.Workshop.rock;
		townBaseRef.LumberMill.building.amountOfResourceUpgrade = townBaseRef.LumberMill.building.amountOfResource + DataStorage.Instance.Workshop.wood;
	}
	
	private void CalculatedNeedsForUpgrade() {
		// Each of a building's three costs is its upgraded yield times one factor: gold for the
		// town hall, rock for the stone mine, wood for the lumber mill.
		townBaseRef.TownHall.building.needsForUpgrade.gold = townBaseRef.TownHall.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		townBaseRef.TownHall.building.needsForUpgrade.rock = townBaseRef.TownHall.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		townBaseRef.TownHall.building.needsForUpgrade.wood = townBaseRef.TownHall.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		
		townBaseRef.StoneMine.building.needsForUpgrade.gold = townBaseRef.StoneMine.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		townBaseRef.StoneMine.building.needsForUpgrade.rock = townBaseRef.StoneMine.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		townBaseRef.StoneMine.building.needsForUpgrade.wood = townBaseRef.StoneMine.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		
		townBaseRef.LumberMill.building.needsForUpgrade.gold = townBaseRef.LumberMill.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
		townBaseRef.LumberMill.building.needsForUpgrade.rock = townBaseRef.LumberMill.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
		townBaseRef.LumberMill.building.needsForUpgrade.wood = townBaseRef.LumberMill.building.amountOfResourceUpgrade * DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
	}
	
	void OnMouseDown() {
		// Recomputed before base.OnMouseDown marks this building as selected.
		RecalculateNeedsForUpgrade();
		base.OnMouseDown();
	}
}
