/*
 * On launch, keeps the screen black, then either fades in when no language is chosen or loads
 * saved data and jumps to the main menu.
 */
using UnityEngine;

public class SUIRootMainMenu : MonoBehaviour 
{
	public SUILanguage languageRef;

	void Awake()
	{
		FadeScreen.Instance.BlackScreen = true;
	}

	void Start()
	{
		if(DataManager.Instance.SelectedLanguage == DataManager.Language.None)
		{
			FadeScreen.Instance.FadeOut();
		}
		else
		{
			DataManager.Instance.GetSavedDate();
			DataStorage.Instance.LoadScene("2_main_menu");
		}
	}
}
