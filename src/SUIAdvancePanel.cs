/*
 * Shows the gold, rock and wood costs of the next level next to a next-level button. The button is
 * active only while every resource covers its cost. From bastion 6 on, without a purchase, a click
 * opens the buy window and pauses the game. Otherwise the click disables the button, destroys the
 * current wave and fades the screen in, advancing the level when the fade ends. SUIBtnAdvance
 * toggles this panel and supplies the resource check.
 */
using UnityEngine;

public class SUIAdvancePanel : SUI
{
	public SUIRoot rootRef;
    public SUIBtnAdvance advanceBtnRef;

	public Label2D txtTitle;

	public Label2D txtGold;
	public Label2D txtRock;
	public Label2D txtWood;

	public Button2D btnNextLevel;

	private void Start()
    {
		visiblePosition = StartPosition3D;
		// The hidden position lies above the top of the screen by the panel's height, converted
		// from pixels to units.
		hiddenPosition = new Vector3(StartPosition3D.x,
		                             (Camera2D.Instance.Screen2D.Height + Height) / pixelsPerUnit,
		                             StartPosition3D.z);

		DataStorage.Instance.ResourcesChanged += HandleResourcesChanged;
		btnNextLevel.Click += HandleClick;

		btnNextLevel.Active = advanceBtnRef.CheckResources();
		
        Hide();
    }

	private void HandleResourcesChanged (DataStorage.ResourceType type, int val)
	{
		btnNextLevel.Active = advanceBtnRef.CheckResources();
	}

	private void HandleClick (Button2D btn)
	{
		if(DataManager.Instance.Bastion >= 6 && !DataManager.Instance.IsPurchase)
		{
			rootRef.msgBoxRef.ShowBuyWin = true;
			LevelManager.Instance.PauseGame();
		}
		else
		{
			btn.Enable = false;
			LevelManager.Instance.wavesRef.DestroyWave();
			
			// Advances after end fade action
			FadeScreen.Instance.FadeComplete += HandleFadeComplete;
			// The fade starts only after the handler has subscribed; the handler unsubscribes
			// itself once it has advanced.
			FadeScreen.Instance.FadeIn();
		}
	}
	
	public void ShowWithMotion()
	{
		// Check and activate it

		btnNextLevel.Active = advanceBtnRef.CheckResources();

		/// Update values
		
		txtTitle.Text = string.Empty + Messages.Instance.ingame_BTN_NEXT_LEVEL;
		
		txtGold.Text = string.Empty + DataStorage.Instance.NextLevel.resource.gold;
		txtRock.Text = string.Empty + DataStorage.Instance.NextLevel.resource.rock;
		txtWood.Text = string.Empty + DataStorage.Instance.NextLevel.resource.wood;

		base.ShowWithMotion();
	}

	private void OnDestroy()
	{
		btnNextLevel.Click -= HandleClick;
		DataStorage.Instance.ResourcesChanged -= HandleResourcesChanged;
	}

	/// <summary>
	/// Advances to the next level once fading has finished
	/// </summary>
	private void HandleFadeComplete()
	{
		DataStorage.Instance.Advancing();
		
		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
	}
}
