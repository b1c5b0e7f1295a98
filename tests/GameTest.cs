using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the game: an empty engine, its own settings folder, new
/// DataManager and DataStorage singletons, signed-out and unpaid services, the start's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Host.Reset();
		Host.SceneBuilder = Scenes.Build;
		NewRun();
		FB.Logout();
		Soomla.StoreInventory.MarkPaid("tol_game", false);
		Soomla.StoreController.StopIabServiceInBg();
		foreach (FieldInfo f in typeof(Soomla.Events).GetFields()) f.SetValue(null, null);
		AdmobAdAgent.OnReceiveAdInterstitial = null;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial = null;
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>Forgets what the singletons hold, as quitting and starting the game again does.</summary>
	protected static void NewRun()
	{
		typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(DataStorage).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Picks the language as the first run does and the bastion as the level menu does, then loads its story scene.</summary>
	protected static void StartStory(int bastion, DataManager.Language language = DataManager.Language.EN)
	{
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None) DataManager.Instance.SelectedLanguage = language;
		DataManager.Instance.Season = (bastion - 1) / 5;
		DataManager.Instance.Level = (bastion - 1) % 5;
		Host.LoadScene("3_story_season_" + DataManager.Instance.Season);
		Host.Frame();
	}

	/// <summary>Runs frames until the condition holds, or fails after the given game seconds.</summary>
	protected static void RunUntil(Func<bool> condition, float seconds, float deltaTime = 0.1f)
	{
		for (float t = 0; t < seconds; t += deltaTime)
		{
			if (condition()) return;
			Host.Frame(deltaTime);
		}
		Assert.True(condition(), "The condition did not hold within " + seconds + " seconds.");
	}

	protected int kills;

	/// <summary>
	/// Runs the level while defenders at the gate kill, through the creep's own Hit, every creep
	/// that comes near the town door, until the condition holds.
	/// </summary>
	protected void Defend(Func<bool> condition, float seconds, float step = 1f)
	{
		RunUntil(() =>
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Creep"))
			{
				TDCreep creep = go.GetComponent<TDCreep>();
				if (!creep.isAlive || Vector3.Distance(go.transform.position, Scenes.TownDoor) > 2.5f) continue;
				creep.Hit((int)creep.life + 1);
				kills++;
			}
			return condition();
		}, seconds, step);
	}

	protected static void AssertNoErrors()
	{
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error"));
	}
}
