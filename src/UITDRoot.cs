/*
 * Holds references to the menu screens. On Start it fits the UI root to the screen and shows the
 * main menu, volume and Facebook panels.
 */
using UnityEngine;

public class UITDRoot : MonoBehaviour
{
	#region Referensi
	public UITDMainMenu menuRef;
	public UIBlackScreen blackScreenRef; 
	public UITDGameModes gameModesRef;
	public UITDSeasons seasonsRef;
	public UITDLevels levelsRef;
	public UITDVolume volumeRef;
	public UITDSettings settingsRef;
	public UITDHelp helpRef;
	public UITDWarning warningRef;
	public UITDFacebook facebookRef;
	#endregion

	public float defaultWidth = 2600;
	public float defaultHeight = 1460;

	#region Public Properties
	public bool Active {
		get {
			return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive (value);
		}
	}
	#endregion

	#region Private Methods
	void Start ()
	{
		// Setting the root's manual height to the pixel height keeps UI units matched to the
		// pixels that UITDItem uses for placement.
		GetComponent<UIRoot>().manualHeight = Screen.height;
		menuRef.Active = true;
		volumeRef.Active = true;
		facebookRef.Active = true;
	}
	#endregion
}
