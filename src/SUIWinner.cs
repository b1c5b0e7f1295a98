/*
 * Shows the victory panel, playing the victory music a quarter second after each activation. Its
 * quit button fades the screen out and, once the fade completes, loads the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class SUIWinner : SUI
{
	public SUIRoot rootRef;
	public Button2D btnQuit;
	public SpriteRenderer cLang;
	public Sprite[] languages;
	
	void OnEnable()
	{
		StartCoroutine("Init");
	}
	
	void Start()
	{
		visiblePosition = StartPosition3D;
		// The hidden position is one screen height up, in world units.
		hiddenPosition = new Vector3(StartPosition3D.x, Camera2D.Instance.Screen2D.Height/pixelsPerUnit, StartPosition3D.z);
		btnQuit.Click += HandleClick;
		cLang.sprite = languages[(int)DataManager.Instance.SelectedLanguage];
		Hide();
	}

	IEnumerator Init ()
	{
		yield return new WaitForSeconds(0.25f);
		SoundStorage.Instance.PlayMobile("victory", gameObject, SoundStorage.SoundType.Music);
	}

	void HandleClick (Button2D btn)
	{
		FadeScreen.Instance.FadeIn();
		// The handler removes itself when the fade ends, so repeated fades do not reload the
		// scene.
		FadeScreen.Instance.FadeComplete += HandleFadeComplete;
		HideWithMotion();
	}
	
	void HandleFadeComplete ()
	{
		FadeScreen.Instance.FadeComplete -= HandleFadeComplete;
		DataStorage.Instance.LoadScene ("2_main_menu");
	}
	
	void OnDestroy ()
	{
		btnQuit.Click -= HandleClick;
	}
}
