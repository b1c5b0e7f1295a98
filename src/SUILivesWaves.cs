/*
 * HUD that shows the wave count and town lives as current/initial, refreshed in every LateUpdate.
 * When lives drop to zero or below, it hides the HUD, shows the loser panel and stops the waves;
 * isGameOver makes this happen only once and freezes the labels.
 */
using UnityEngine;
using System.Collections;

public class SUILivesWaves : SUI {
	public SUIRoot rootRef;

	public Label2D txtLives;
	public Label2D txtWaves;

	private bool isGameOver;

	public int Waves
	{
		get { return TDWave.waveCount; }
	}

	public string Life
	{
		get { return DataStorage.Instance.CurrentLevel.townLife.current + "/" + DataStorage.Instance.CurrentLevel.townLife.init; }
	}
	
	private void OnEnable()
	{
		StartCoroutine("Init");
	}
	
	private void Start()
    {
		visiblePosition = StartPosition3D;
		// The hidden position lies left of the screen by the panel width plus 50 pixels.
		hiddenPosition = new Vector3(-(Width + 50) / pixelsPerUnit,
		                             StartPosition3D.y,
		                             StartPosition3D.z);

		Hide();
	}

	private IEnumerator Init()
	{
		yield return new WaitForSeconds(0.1f);
		
		ShowWithMotion();
	}

	private void LateUpdate()
	{
		if(isGameOver) return;

		txtWaves.Text = string.Empty + Waves;
		txtLives.Text = Life;

		if(DataStorage.Instance.CurrentLevel.townLife.current <= 0)
		{
			GameOver();
		}
	}

	private void GameOver()
	{
		isGameOver = true;

		rootRef.HideSUI();
		rootRef.losserRef.ShowWithMotion();
		
		LevelManager.Instance.wavesRef.StopWave();
	}
}
