using UnityEngine;
using System.Collections;

/// <summary>
/// Level manager.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// The instance - Singleton pattern
	/// </summary>
	public static LevelManager Instance;
	
	/// <summary>
	/// Game mode enumeration.
	/// </summary>
	public enum GameMode : int
	{
		None,
		Story,
		Survival,
	}

	/// <summary>
	/// Get the game mode: Story or Survival mode
	/// </summary>
	public GameMode gameMode;

	public bool isPaused = false;

	/// <summary>
	/// Varaibles to set level parameters
	/// </summary>
	public GameObject[] seasons;
	public DataStorage.TowerType[] towers;
	public TDCreep.Type[] creepTypes;
	public int[] wavesOfTypes;
	public Texture2D[] creepsTextures;

	/// <summary>
	/// How many creeps for wave are.
	/// </summary>
	public int NumOfCreeps = -1;
	/// <summary>
	/// The delay between creeps in a wave.
	/// </summary>
	public int DelayBetweenCreeps = -1;
	/// <summary>
	/// The delay between waves.
	/// </summary>
	public int DelayBetweenWaves = -1;
	/// <summary>
	/// The rate boss wave.
	/// </summary>
	public int RateBossWave = -1;

	/// <summary>
	/// Prefabs references
	/// </summary>
	public GameObject poolAmmoRef;
	public GameObject poolCreepRef;
	public GameObject poolEffRef;
	public GameObject poolSoundEffRef;
	public GameObject bgSoundRef;
	public TDWaves wavesRef;
	public TDTownBase townBaseRef;
	public SUIRoot suiRootRef;

	private TDCreep.Type creep;

	/// <summary>
	/// Prevents leaving the level more than once
	/// </summary>
	private bool oneTime;

	/// <summary>
	/// The level - actually bastion
	/// </summary>
	private int bastion = -1;

	/// <summary>
	/// Time scale stored before pausing
	/// </summary>
	private static float initTimeScale = 1.0f;

	private void Awake()
	{
		// Assigned in Awake so Start methods of other objects in the scene can already reach this
		// instance.
		Instance = this;
	}

	private void Start()
	{
		DataStorage.Instance._selectedTowerEnum.IsSet = false;
		DataStorage.Instance.LifeCreep = 10;

		// Static counters survive scene reloads, so each level zeroes them before anything spawns
		// or counts.
		TDCreep.deadCreepCount = 0;
		TDCreep.creepCount = 0;
		TDTower.towerCount = 0;
		TDWave.waveCount = 0;

		// Init resources
		Messages.Instance.Init();
		// Resources are reset before levels and game data are set up, so the new level starts from
		// a fresh stock.
		DataStorage.Instance.ResetResources();
		DataStorage.Instance.SetLevels();
		DataStorage.Instance.InitGame();

		// The platform and its paths are instantiated here, before any wave starts, since waves
		// follow those paths.
		PrefabsManager.Instance.Init();

		bastion = DataManager.Instance.Bastion;

		// Init section - level types
		if(gameMode == GameMode.Story)
		{
			// Level data is read with bastion minus one, so bastion must be at least 1 and no
			// larger than the number of levels.
			SetLevel();

			DataStorage.Instance.InitLevelStory();

            // Only bastions above 4 start their waves at once; lower story bastions leave the
            // first wave to be started elsewhere.
            if (bastion > 4)
            {
				/// Open cave
                wavesRef.Loop = true;
                // Start with the first wave
				wavesRef.StartWave();
                townBaseRef.Enable = true;
            }

			// Show Samur and bam - do not need to destroy all creep after last wave
			if(bastion == 20)
			{
				// Only bastion 20 listens for destroyed waves, to run its boss sequence after wave
				// 24.
				wavesRef.DestroyedWave += HandleWavesRefDestroyedWave;
			}
		}
		
		if(gameMode == GameMode.Survival)
		{
            suiRootRef.tutorialRef.DestroyArrow();
            // Survival has no tutorial, so its arrow is removed before the tutorial object is
            // destroyed.
            Object.Destroy(suiRootRef.tutorialRef.gameObject);

			DataStorage.Instance.InitLevelSurvival();

			// Start with the first wave
			wavesRef.StartWave();
			// Activate TownBase
			townBaseRef.Enable = true;
		}

		// Start playing bg music
		SoundStorage.Instance.PlayMobile("level_bg_"+Random.Range(0, 2), bgSoundRef, SoundStorage.SoundType.Music, true);

		// Activate SUI Interface
		suiRootRef.Active = true;

		// Clears any time scale left near zero by a pause in the previous scene.
		Reset();
    }

	/// <summary>
	/// Handles the waves reference destroyed wave - level 20
	/// </summary>
	/// <param name="_wave">Wave.</param>
	private void HandleWavesRefDestroyedWave (TDWave _wave)
	{
		// After wave 24 the level settings are swapped for a single Samur with boss rate 1, and
		// the regular loop is stopped.
		if(_wave.index == 24)
		{
			/// Boss wave
			creepTypes = new TDCreep.Type[]{TDCreep.Type.Samur};
			DelayBetweenWaves = 5;
			NumOfCreeps = 1;
			RateBossWave = 1;

			// Stop
			wavesRef.Stop();
		}
		else if(_wave.index == 25)
		{
			// Second wave
			wavesRef.New();
			// Shake main camera
			Camera.main.GetComponent<TDCamera>().Shake();
		}


		// Samur was killed
		if(_wave.type == TDCreep.Type.Samur) 
		{ 
			// The boss kill advances the player only while the town still has life; a lost game
			// falls through to the defeat screen.
			if(DataStorage.Instance.CurrentLevel.townLife.current > 0)
			{
				FadeScreen.Instance.FadeIn(5);
				FadeScreen.Instance.FadeComplete += HandleFadeScreen;
			}
		}
	}

	private void HandleFadeScreen ()
	{
		DataStorage.Instance.Advancing();
	}

	private void HandleFadeToMainMenu ()
	{
		DataStorage.Instance.LoadScene ("2_main_menu");
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// A second Escape press would add the handler again and load the menu twice.
			if(!oneTime)
			{
				oneTime = true;

				FadeScreen.Instance.FadeIn();
				FadeScreen.Instance.FadeComplete += HandleFadeToMainMenu;
			}
		}
	}

	/// <summary>
	/// Sets the level base on data from DataStorage.
	/// </summary>
    private void SetLevel()
    {
		// Set level parameters

        towers = DataStorage.Instance.levels[bastion - 1].towersType;
        creepTypes = DataStorage.Instance.levels[bastion - 1].creepsType;
        wavesOfTypes = DataStorage.Instance.levels[bastion - 1].wavesOfTypes;
        NumOfCreeps = DataStorage.Instance.levels[bastion - 1].numOfCreeps;
        DelayBetweenCreeps = DataStorage.Instance.levels[bastion - 1].delayBetweenCreeps;
        DelayBetweenWaves = DataStorage.Instance.levels[bastion - 1].delayBetweenWaves;
        RateBossWave = DataStorage.Instance.levels[bastion - 1].rateBossWave;
    }

	private void OnDestroy()
	{
		// Unsubscribing a handler that was never added does nothing, so both can always be removed
		// here.
		FadeScreen.Instance.FadeComplete -= HandleFadeScreen;
		FadeScreen.Instance.FadeComplete -= HandleFadeToMainMenu;
	}

	/// <summary>
	/// Stop all towers from shooting.
	/// </summary>
	public void StopTowersToShoot()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Tower"))
		{
			g.GetComponent<TDTower>().Stop();
		}
	}

	/// <summary>
	/// Pause the game.
	/// </summary>
	public void PauseGame()
	{
		isPaused = true;

		suiRootRef.HideSUI();
		// Started by name so it matches the string-based coroutine API.
		StartCoroutine("Pause");
	}
	IEnumerator Pause()
	{
		// Store the start Time.timeScale
		initTimeScale = Time.timeScale;

		// The short real delay lets the hide animation play before time almost stops.
		yield return new WaitForSeconds(0.3f);
		// A tiny non-zero scale keeps time-based code running without letting the game move
		// visibly; a game resumed or reset meanwhile keeps its scale.
		if(isPaused) Time.timeScale = 0.000001f;
	}

	/// <summary>
	/// Resume game from pause state.
	/// </summary>
	public void ResumeGame()
	{
		// Restores whatever scale was active when the pause began, not always 1.
		Time.timeScale = initTimeScale;
		isPaused = false;

		suiRootRef.ShowSUI();
	}

	/// <summary>
	/// Reset level
	/// </summary>
	public void Reset()
	{
		Time.timeScale = 1f;

		suiRootRef.Reset();

		isPaused = false;
	}
}
