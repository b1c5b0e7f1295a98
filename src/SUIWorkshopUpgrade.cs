/*
 * Shows the gold, rock and wood cost of upgrading one of three town buildings and spends those
 * resources when the upgrade button is clicked. SetData picks the building from the name of the
 * pressed button, fills the cost labels and greys the button if that building is already
 * upgrading. HandleClick reads the building SetData stored, so SetData must run before any click.
 * A click with enough of all three resources deducts them from the shared DataStorage, starts the
 * upgrade and locks the button for ten seconds. A click without enough plays a sound and marks
 * each short resource in red.
 */
using UnityEngine;
using System.Collections;

public class SUIWorkshopUpgrade : MonoBehaviour {
	
	public SUIWorkshop workshopRef;
	
	public Label2D txtGold;
	public Label2D txtRock;
	public Label2D txtWood;
	public Label2D txtCosts;
	
	public Button2D btnUpgrade;
	
	/// <summary>
	/// Set by SetData and read by HandleClick; it is null until SetData first picks a building, and
	/// it keeps its old value when a button name matches none of the three words.
	/// </summary>
	TDBuilding selectedBuildingForUpgrade;
	
	
	// --------------------------
	// This function is called when the object becomes enabled and active
	// --------------------------
	void OnEnable () 
	{
		// Re-enables the button each time the panel is activated; SetData may disable it again if
		// the chosen building is already upgrading.
		btnUpgrade.Enable = true;
	}
	
	// -----------------------
	// Use this for initialization
	// -----------------------
	void Start () 
	{
		btnUpgrade.Click += HandleClick;
	}
	
	
	
	// -------------------------------------------
	public void SetData(Button2D btn, TDTownBase town)
	{
		txtCosts.Text = Messages.Instance.menu_COSTS;
		
		// Checked in the order gold, rock, wood, and the first match wins, so a name containing
		// both "gold" and "wood" selects the town hall.
		if(btn.name.Contains("gold"))
		{
			txtGold.Text = "" + town.TownHall.building.needsForUpgrade.gold;
			txtRock.Text = "" + town.TownHall.building.needsForUpgrade.rock;
			txtWood.Text = "" + town.TownHall.building.needsForUpgrade.wood;
			
			selectedBuildingForUpgrade = town.TownHall;
		}
		else if(btn.name.Contains("rock"))
		{
			txtGold.Text = "" + town.StoneMine.building.needsForUpgrade.gold;
			txtRock.Text = "" + town.StoneMine.building.needsForUpgrade.rock;
			txtWood.Text = "" + town.StoneMine.building.needsForUpgrade.wood;
			
			selectedBuildingForUpgrade = town.StoneMine;
		}
		else if(btn.name.Contains("wood"))
		{
			txtGold.Text = "" + town.LumberMill.building.needsForUpgrade.gold;
			txtRock.Text = "" + town.LumberMill.building.needsForUpgrade.rock;
			txtWood.Text = "" + town.LumberMill.building.needsForUpgrade.wood;
			
			selectedBuildingForUpgrade = town.LumberMill;
		}
		
		if(selectedBuildingForUpgrade.IsUpgrading)
		{
			btnUpgrade.Enable = false;
		}
		else
		{
			btnUpgrade.Enable = true;
		}
	}
	
	// ---------------------------
	private void HandleClick (Button2D btn)
	{
		// All three resources must be covered before anything is spent. For example, costs of
		// 10/5/0 against stock of 10/4/99 fail on rock, and no resource is deducted.
		if(selectedBuildingForUpgrade.building.needsForUpgrade.gold <= DataStorage.Instance.Gold &&
			selectedBuildingForUpgrade.building.needsForUpgrade.rock <= DataStorage.Instance.Rock &&
			selectedBuildingForUpgrade.building.needsForUpgrade.wood <= DataStorage.Instance.Wood)
		{
			DataStorage.Instance.Gold -= selectedBuildingForUpgrade.building.needsForUpgrade.gold;
			DataStorage.Instance.Rock -= selectedBuildingForUpgrade.building.needsForUpgrade.rock;
			DataStorage.Instance.Wood -= selectedBuildingForUpgrade.building.needsForUpgrade.wood;
			
			selectedBuildingForUpgrade.Upgrade();
			
			// Keeps the button disabled for ten seconds after a paid upgrade.
			StartCoroutine("HideButton");
			
		}
		else
		{
			SoundStorage.Instance.PlayMobile("no_enoght_resources", gameObject, SoundStorage.SoundType.Effect, false);
			
			// Each resource is tested on its own, so every short resource is highlighted and not
			// only the first.
			if(selectedBuildingForUpgrade.building.needsForUpgrade.gold > DataStorage.Instance.Gold)
			{
				txtGold.Highlight(Color.red);
			}
			if(selectedBuildingForUpgrade.building.needsForUpgrade.rock > DataStorage.Instance.Rock)
			{
				txtRock.Highlight(Color.red);
			}
			if(selectedBuildingForUpgrade.building.needsForUpgrade.wood > DataStorage.Instance.Wood)
			{
				txtWood.Highlight(Color.red);
			}
		}
		
	}
	
	// ------------------------
	private IEnumerator HideButton()
	{
		btnUpgrade.Enable = false;
		yield return new WaitForSeconds(10);
		btnUpgrade.Enable = true;
	}
	
	// ------------------------
	// This function is called when the MonoBehaviour will be destroyed
	// ------------------------
	void OnDestroy () 
	{
		// Removes the handler added in Start.
		btnUpgrade.Click -= HandleClick;
	}
}
