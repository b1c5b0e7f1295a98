/*
 * Plays story levels through the game host and checks what a level sets up and how its waves
 * behave. Each test starts a bastion with StartStory, advances simulated time with Host.RunSeconds
 * or RunUntil, and then reads statics such as TDWave.waveCount, TDCreep.creepCount and
 * DataStorage.Instance.lastWave. CreepsOf finds a wave's creeps among the children of its
 * transform. BuildTower replays the player's clicks so that towers hold the town long enough to
 * reach later waves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Returns one entry per child of the wave's transform, so the list holds only the creeps
	/// parented under that wave at the time of the call.
	/// </summary>
	static List<TDCreep> CreepsOf(TDWave wave)
	{
		List<TDCreep> creeps = new List<TDCreep>();
		foreach (Transform t in wave.transform) creeps.Add(t.GetComponent<TDCreep>());
		return creeps;
	}

	[Fact]
	public void StoryLevelTakesItsBastionDataAndResourcesAndStartsWavesAtOnce()
	{
		StartStory(5);
		// Bastion 5 is read at index 4, because the levels list counts from zero while bastions
		// count from one.
		DataStorage.LevelInit data = DataStorage.Instance.levels[4];
		LevelManager manager = LevelManager.Instance;
		Assert.Equal(data.towersType, manager.towers);
		Assert.Equal(data.numOfCreeps, manager.NumOfCreeps);
		Assert.Equal(data.rateBossWave, manager.RateBossWave);
		Assert.Equal(5, DataStorage.Instance.CurrentLevel.bastion);
		// The expected values are in the order gold, rock, wood and are compared element by
		// element.
		Assert.Equal(new[] { 225, 525, 1050 }, new[] { DataStorage.Instance.Gold, DataStorage.Instance.Rock, DataStorage.Instance.Wood });
		Assert.Equal(25, DataStorage.Instance.CurrentLevel.townLife.current);

		Assert.Contains("Log: Platform name: platform_04", Host.Log);
		Assert.NotNull(GameObject.Find("TD_Level").transform.FindChild("platform(Clone)"));
		GameObject[] paths = GameObject.FindGameObjectsWithTag("Path");
		Assert.Equal(2, paths.Length);
		// Both paths start at z 31.5, the depth at which the next test expects a freshly spawned
		// creep.
		foreach (GameObject path in paths) Assert.Equal(31.5f, path.GetComponent<TDPath>().nodes[0].transform.position.z);
		Assert.NotNull(GameObject.Find("cave(Clone)"));

		// With no tutorial on bastion 5, 1.2 seconds in 0.1-second frames is enough for the first
		// wave to start and for the town base and both HUD panels to switch on.
		Host.RunSeconds(1.2f, 0.1f);
		Assert.Equal(1, TDWave.waveCount);
		Assert.True(manager.townBaseRef.Enable);
		Assert.True(manager.suiRootRef.resourcesRef.gameObject.activeSelf);
		Assert.True(manager.suiRootRef.livesWavesRef.gameObject.activeSelf);
		AssertNoErrors();
	}

	/// <summary>Selects the cell and presses the tower's button twice, as the player builds.</summary>
	static void BuildTower(string cell, DataStorage.TowerType type)
	{
		Host.Click(GameObject.Find(cell));
		// The wait lets the tower buttons appear before one is found by name, which is "tower_"
		// plus the enum name, for example "tower_Arrow".
		Host.RunSeconds(0.5f);
		GameObject button = GameObject.Find("tower_" + type);
		Host.Click(button);
		Host.RunSeconds(0.3f);
		Host.Click(button);
		Host.RunSeconds(0.3f);
	}

	[Fact]
	public void WavesSpawnCreepsOfTheirTypeThatWalkTheirPathAndGrowInLifeWithABossEveryFifthWave()
	{
		StartStory(5);
		// Polls until the first creep exists, failing after 5 seconds.
		RunUntil(() => TDCreep.creepCount > 0, 5f);
		TDWave first = DataStorage.Instance.lastWave;
		TDCreep creep = CreepsOf(first)[0];
		Assert.Equal(first.type, creep.type);
		Assert.Equal(DataStorage.MobType.Mob, creep.mobType);
		Assert.Equal(31.5f, creep.transform.position.z, 1);
		float firstLife = creep.life;
		Host.RunSeconds(3, 0.1f);
		Assert.True(creep.isAlive);
		// After 3 seconds the creep has moved toward smaller z, from 31.5 to somewhere between
		// 29.5 and 27.
		Assert.InRange(creep.transform.position.z, 27f, 29.5f);
		// Two arrow towers by the town hold it until the fifth wave.
		BuildTower("cell_90", DataStorage.TowerType.Arrow);
		BuildTower("cell_92", DataStorage.TowerType.Arrow);

		// The wait needs both the second wave and at least one of its creeps, because lastWave can
		// change before any creep is parented under it.
		RunUntil(() => TDWave.waveCount == 2 && CreepsOf(DataStorage.Instance.lastWave).Count > 0, 40f);
		Assert.True(CreepsOf(DataStorage.Instance.lastWave)[0].life > firstLife);

		RunUntil(() => TDWave.waveCount == 5 && CreepsOf(DataStorage.Instance.lastWave).Count > 0, 120f);
		TDWave bossWave = DataStorage.Instance.lastWave;
		Host.RunSeconds(4, 0.1f);
		List<TDCreep> bosses = CreepsOf(bossWave);
		Assert.Single(bosses);
		Assert.Equal(DataStorage.MobType.Boss, bosses[0].mobType);
		// The fifth wave spawns exactly one creep, marked Boss and scaled to twice the unit size.
		Assert.Equal(Vector3.one * 2, bosses[0].transform.localScale);
		AssertNoErrors();
	}

	[Fact]
	public void WavesTakeTheirCreepTypeFromTheLevelsWaveList()
	{
		// Bastion 3 lists waves 1, 2 and 3 for Enigma, Fire and Ice; its tutorial starts the waves.
		StartStory(3);
		Host.RunSeconds(1);
		Dictionary<int, TDCreep.Type> types = new Dictionary<int, TDCreep.Type>();
		RunUntil(() =>
		{
			TDWave wave = DataStorage.Instance.lastWave;
			// lastWave is null before the first wave, and because entries are keyed by index,
			// polling the same wave again overwrites its entry instead of adding one.
			if (wave != null) types[wave.index] = wave.type;
			return types.Count == 3;
		}, 150f);
		Assert.Equal(TDCreep.Type.Enigma, types[1]);
		Assert.Equal(TDCreep.Type.Fire, types[2]);
		Assert.Equal(TDCreep.Type.Ice, types[3]);
	}

	[Theory]
	[InlineData("btn_replay", "3_story_season_0")]
	[InlineData("btn_quit", "2_main_menu")]
	public void CreepsAtTheTownCostLivesUntilDefeatStopsTheWavesThenTheLosserButtonsLeave(string button, string scene)
	{
		StartStory(5);
		// Lives start at 25, so the first drop means a creep reached the town; that creep counts
		// as dead and is kept in the pool under its type's name.
		RunUntil(() => DataStorage.Instance.CurrentLevel.townLife.current < 25, 30f);
		Assert.True(TDCreep.deadCreepCount > 0);
		Assert.NotNull(GameObject.Find("PoolCreep").transform.FindChild(DataStorage.Instance.lastWave.type.ToString()).GetChild(0));

		SUILosser losser = LevelManager.Instance.suiRootRef.losserRef;
		RunUntil(() => losser.gameObject.activeSelf, 150f);
		Assert.Equal(0, DataStorage.Instance.CurrentLevel.townLife.current);
		Host.RunSeconds(1, 0.1f);
		int waves = TDWave.waveCount;
		// A second after defeat the town base is disabled, and the next 60 seconds must add no
		// wave.
		Assert.False(LevelManager.Instance.townBaseRef.Enable);
		Host.RunSeconds(60, 0.25f);
		Assert.Equal(waves, TDWave.waveCount);

		LevelManager before = LevelManager.Instance;
		Assert.True(Host.Click(losser.transform.FindChild(button).gameObject));
		Host.RunSeconds(1.5f, 0.1f);
		Assert.Equal(scene, Application.loadedLevelName);
		// The old LevelManager has been destroyed by the scene load, which Unity's overloaded ==
		// reports as null.
		Assert.True(before == null);
	}
}
