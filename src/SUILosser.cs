/*
 * Defeat panel. Each time it is enabled, it resets the level's time scale, pause flag and HUD;
 * half a second later it plays the defeat music, stops waves and tower fire, and slides in. Replay
 * reloads the current scene and quit loads the main menu, one second after a fade starts. The
 * language sprite is picked by the selected language's enum value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sui losser.
/// </summary>
public class SUILosser : SUI
{
	/// <summary>
	/// The root reference.
	/// </summary>
	public SUIRoot rootRef;
	public Button2D btnQuit;
	public Button2D btnReplay;

	/// <summary>
	/// The language.
	/// </summary>
	public SpriteRenderer cLang;
	public Sprite[] languages;

	/// <summary>
	/// Can we show it, because player can activate menu via tablet button.
	/// </summary>
	public bool canShow;
	
	private void OnEnable()
	{
		StartCoroutine("Init");

		// OnEnable runs before Start, so the first enable loads an ad only if canShow was already
		// true.
		if(canShow) AdMob.Instance.LoadAd();
	}

	private void Start()
    {
		canShow = true;

		visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(StartPosition3D.x,
		                             Camera2D.Instance.Screen2D.Height / pixelsPerUnit,
		                             StartPosition3D.z);

		btnQuit.Click += HandleClick;
		btnReplay.Click += HandleClick;

		cLang.sprite = languages[(int)DataManager.Instance.SelectedLanguage];
        
		Hide();
    }

	private IEnumerator Init()
	{
		LevelManager.Instance.Reset();

		yield return new WaitForSeconds(0.5f);
		
		SoundStorage.Instance.PlayMobile("defeat", gameObject, SoundStorage.SoundType.Music, false);
		LevelManager.Instance.wavesRef.StopWave();
		LevelManager.Instance.StopTowersToShoot();
		
		ShowWithMotion();
	}

	private void HandleClick (Button2D btn)
	{
		FadeScreen.Instance.FadeIn();
		StartCoroutine(HandleFadeComplete(btn));
	}

	private IEnumerator HandleFadeComplete(Button2D btn)
	{
		// Reload level and destroyed whole game play
		yield return new WaitForSeconds(1.0f);
		
		// Buttons are told apart by object names containing replay or quit; any other name does
		// nothing.
		if(btn.name.Contains("replay"))
		{
			DataStorage.Instance.LoadScene(Application.loadedLevelName);
		}
		else if (btn.name.Contains("quit"))
		{
			DataStorage.Instance.LoadScene ("2_main_menu");
		}
	}

	private void OnDestroy()
	{
		btnQuit.Click -= HandleClick;
		btnReplay.Click -= HandleClick;
	}
}
