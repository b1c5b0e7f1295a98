/*
 * Shows the workshop panel for the town base, with the current output of the town hall, stone mine
 * and lumber mill and the gain their upgrade would give. The gold, rock and wood buttons move a
 * highlight and pass the chosen button to the upgrade subpanel. The close button clears the
 * selected building, and the panel hides whenever a null building selection is reported.
 */
using UnityEngine;
using System.Collections;

public class SUIWorkshop : SUI
{
	public SUIRoot rootRef;
	public Label2D txtTitle;
	public Label2D txtDescription;
	public Label2D txtGold;
	public Label2D txtRock;
	public Label2D txtWood;
	public Button2D btnClose;
	public Button2D btnGold;
	public Button2D btnRock;
	public Button2D btnWood;
	public SpriteRenderer selectBg;
	public SUIWorkshopUpgrade upgradeRef;
	TDTownBase townBaseRef;
	
	void OnEnable()
	{
		// Looked up again on every activation, before Init reads the buildings.
		townBaseRef = GameObject.FindWithTag("TownBase").GetComponent<TDTownBase>();
		StartCoroutine("Init");
	}
	
	IEnumerator Init ()
	{
		yield return new WaitForSeconds(0.1f);
		
		txtTitle.Text = townBaseRef.WorkShoop.building.title;
		txtDescription.LengthMax = 25;
		txtDescription.Text = townBaseRef.WorkShoop.building.description;
		// Shows current output and the gain from upgrading; for example, amounts 10 and 15 give
		// "10 +5".
		txtGold.Text = string.Empty + townBaseRef.TownHall.building.amountOfResource + " +" 
			+ (townBaseRef.TownHall.building.amountOfResourceUpgrade - townBaseRef.TownHall.building.amountOfResource);
		txtRock.Text = string.Empty + townBaseRef.StoneMine.building.amountOfResource+ " +" 
			+ (townBaseRef.StoneMine.building.amountOfResourceUpgrade - townBaseRef.StoneMine.building.amountOfResource);
		txtWood.Text = string.Empty + townBaseRef.LumberMill.building.amountOfResource+ " +" 
			+ (townBaseRef.LumberMill.building.amountOfResourceUpgrade - townBaseRef.LumberMill.building.amountOfResource);
		// Gold is selected by default each time the panel opens.
		HandleClick(btnGold);
	}
	
	void Start()
	{
		btnClose.Click += HandleClick;
		btnGold.Click += HandleClick;
		btnRock.Click += HandleClick;
		btnWood.Click += HandleClick;
		DataStorage.Instance.SelectionBuilding += HandleSelectionBuilding;
		visiblePosition = StartPosition3D;
		// The hidden position is one panel width to the right of the visible one.
		hiddenPosition = new Vector3(StartPosition3D.x + Width/pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
		Hide();
	}

	void HandleSelectionBuilding (TDBuilding building)
	{
		if(building == null)
		{
			HideWithMotion();
		}
	}

	void HandleClick(Button2D btn)
	{
		SoundStorage.Instance.PlayMobile("pick_up", btn.gameObject, SoundStorage.SoundType.Effect);
		if(btn.name.Contains("close"))
		{
			// Close only clears the selection; hiding happens in HandleSelectionBuilding when a
			// null selection is reported.
			DataStorage.Instance.SelectedBuilding = null;
		}
		else
		{
			// The highlight keeps its x and z and takes the clicked button's local y.
			selectBg.transform.localPosition = new Vector3(selectBg.transform.localPosition.x,
				btn.transform.localPosition.y, selectBg.transform.localPosition.z);
			upgradeRef.SetData(btn, townBaseRef);	
		}
	}
	
	void OnDestroy()
	{
		btnClose.Click -= HandleClick;
		btnGold.Click -= HandleClick;
		btnRock.Click -= HandleClick;
		btnWood.Click -= HandleClick;
		DataStorage.Instance.SelectionBuilding -= HandleSelectionBuilding;
	}
}
