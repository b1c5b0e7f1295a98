/*
 * Settings panel with back, language, three volume and three quality buttons. Start parks every
 * button below the screen, and each enable fades in the root black screen, slides them up, hooks
 * their clicks and highlights the stored volume and quality. Hide reverses this and after 0.5 s
 * hands control back to the menu and volume panels. Volume is stored as 0, 0.5 or 1 and quality as
 * 0, 2 or 4, each mapped to a button Index.
 */
using UnityEngine;
using System.Collections;

public class UITDSettings : UITDParent 
{
	
	public delegate void uiBack();
	public event uiBack UIBack;
	
	public UITDRoot rootRef;
	public UITDButton backBtn;
	public UITDButton languageBtn;
	public UITDButton[] volumeBtns;
	public UITDButton[] qualityBtns;
	
	void OnEnable()
	{
		StartCoroutine("Show");
		
		languageBtn.Active = true;
	}
	
	void Start()
	{
		// A stored quality of 4 gives index 2 here, by rounding 4 * 0.5.
		SetQuality(Mathf.RoundToInt(DataManager.Instance.Quality * 0.5f));
		
		backBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight, backBtn.transform.localPosition.z);
		languageBtn.transform.localPosition = new Vector3(Screen.width * 0.5f, -languageBtn.itemHeight, languageBtn.transform.localPosition.z);
		
		// Exactly three volume and three quality buttons are assumed; shorter arrays throw.
		for(int i = 0; i < 3; i++)
		{
			volumeBtns[i].transform.localPosition = new Vector3(Screen.width * 0.5f, -volumeBtns[i].itemHeight, volumeBtns[i].transform.localPosition.z);
			qualityBtns[i].transform.localPosition = new Vector3(Screen.width * 0.5f, -qualityBtns[i].itemHeight, qualityBtns[i].transform.localPosition.z);
		}
	}
	
	IEnumerator Show()
	{
		yield return new WaitForSeconds(0.1f);
		
		rootRef.blackScreenRef.FadeIn();
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", backBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
		iTween.MoveTo(languageBtn.gameObject, iTween.Hash("position", languageBtn.InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
		
		backBtn.Click += new UITDButton.click(HandleClick);
		languageBtn.Click += new UITDButton.click(HandleClick);
		
		for(int i = 0; i < 3; i++)
		{
			iTween.MoveTo(volumeBtns[i].gameObject, iTween.Hash("position", volumeBtns[i].InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
			iTween.MoveTo(qualityBtns[i].gameObject, iTween.Hash("position", qualityBtns[i].InitPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
			
			volumeBtns[i].Click += new UITDButton.click(HandleClick);
			qualityBtns[i].Click += new UITDButton.click(HandleClick);
		}
		
		// Volume 1 maps to index 2 and 0.5 to index 1; Convert.ToInt32 rounds to the nearest
		// integer.
		SetVolume(System.Convert.ToInt32(DataManager.Instance.VolumeMobile / 0.5f));
		
		SetQuality(DataManager.Instance.Quality / 2);
	}
	
	/// <summary>
	/// The button whose Index matches is drawn at 1.5 times its InitSize and the rest at InitSize;
	/// the stored volume becomes 0.5 * index and is saved.
	/// </summary>
	private void SetVolume(int index)
	{
		foreach(UITDButton btn in volumeBtns)
		{
			if(btn.Index == index)
			{
				btn.transform.localScale = btn.InitSize * 1.5f;
			}
			else
			{
				btn.transform.localScale = btn.InitSize;
			}
		}
		
		if(DataManager.Instance.VolumeMobile != 0.5f * index)
			DataManager.Instance.VolumeMobile = 0.5f * index;

		DataManager.Instance.SaveDataToExtern();
	}
	
	private void SetQuality(int index)
	{
		foreach(UITDButton btn in qualityBtns)
		{
			if(btn.Index == index)
			{
				btn.transform.localScale = btn.InitSize * 1.5f;
			}
			else
			{
				btn.transform.localScale = btn.InitSize;
			}
		}
		
		// Index 1 stores quality 2; the save below runs on every call, whether or not the value
		// changed.
		if(DataManager.Instance.Quality != 2 * index)
			DataManager.Instance.Quality = 2 * index;

			DataManager.Instance.SaveDataToExtern();
	}
	
	private void HandleClick(UITDButton btn)
	{
		switch(btn.type)
		{
		case UITDButton.Type.Back:
			if(UIBack != null)
				UIBack();
			StartCoroutine("Hide");
			break;
		case UITDButton.Type.Volume:
			SetVolume(btn.Index);
			// A shake starts only while the button carries no iTween component, so repeated taps
			// don't stack tweens.
			if(btn != null && btn.GetComponent<iTween>() == null)
				iTween.ShakePosition(btn.gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0), "time", 0.5f));
			break;
		case UITDButton.Type.Quality:
			SetQuality(btn.Index);
			if(btn != null && btn.GetComponent<iTween>() == null)
				iTween.ShakePosition(btn.gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0), "time", 0.5f));
			break;
		case UITDButton.Type.Language:
			FadeScreen.Instance.FadeIn();
			// Hide runs at once while the fade goes on; the scene switch waits for
			// HandleFadeComplete.
			FadeScreen.Instance.FadeComplete += HandleFadeComplete;
			StartCoroutine("Hide");
			break;
		}
	}
	
	private void HandleFadeComplete()
	{
		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
		// SUIRootMainMenu.Start reads None as no language chosen.
		DataManager.Instance.SelectedLanguage = DataManager.Language.None;
		DataStorage.Instance.LoadScene("0_language");
	}
	
	IEnumerator Hide()
	{		
		// All buttons share this target, built from the back button's height and z.
		Vector3 underScreen = new Vector3(Screen.width * 0.5f, -backBtn.itemHeight, backBtn.transform.localPosition.z);
		
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("position", underScreen, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
		iTween.MoveTo(languageBtn.gameObject, iTween.Hash("position", underScreen, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
		backBtn.Click -= HandleClick;
		languageBtn.Click -= HandleClick;
		
		for(int i = 0; i < 3; i++)
		{
			iTween.MoveTo(volumeBtns[i].gameObject, iTween.Hash("position", underScreen, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
			iTween.MoveTo(qualityBtns[i].gameObject, iTween.Hash("position", underScreen, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack) );
			volumeBtns[i].Click -= HandleClick;
			qualityBtns[i].Click -= HandleClick;
		}
		
		rootRef.blackScreenRef.FadeOut();
		
		yield return new WaitForSeconds(0.5f);
		
		rootRef.menuRef.Active = true;
		rootRef.volumeRef.Active = true;
		
		this.Active = false;
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		// Escape closes the panel the same way as the back button, but without raising UIBack.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine("Hide");
		}
	}
}
