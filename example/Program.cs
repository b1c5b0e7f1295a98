using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the engine host's part. It chooses the language and the bastion as the menus
/// would, loads the story level of that bastion, runs it for a while and prints what the game did.
/// Arguments: the bastion (1 to 20, default 5) and the seconds to play (default 120).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int bastion = args.Length > 0 ? int.Parse(args[0]) : 5;
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 120f;
		Host.SceneBuilder = Scenes.Build;

		// SUIRootMainMenu reads the saved language first; SUILanguage picks one when there is none.
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None)
			DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
		// UITDLevels sets the season and level, five levels to a season.
		DataManager.Instance.Season = (bastion - 1) / 5;
		DataManager.Instance.Level = (bastion - 1) % 5;
		Host.LoadScene("3_story_season_" + DataManager.Instance.Season);
		Console.WriteLine("Scene " + Application.loadedLevelName + ", bastion " + DataManager.Instance.Bastion + ", language " + DataManager.Instance.SelectedLanguage);

		int errors = 0;
		for (float t = 10; t <= seconds; t += 10)
		{
			Host.RunSeconds(10);
			Console.WriteLine(string.Format("{0,4:F0}s  waves {1,2}  creeps {2,3}  killed {3,3}  town {4}  gold {5}  rock {6}  wood {7}",
				Time.timeSinceLevelLoad, TDWave.waveCount, TDCreep.creepCount, TDCreep.deadCreepCount,
				DataStorage.Instance.CurrentLevel.townLife.current + "/" + DataStorage.Instance.CurrentLevel.townLife.init,
				DataStorage.Instance.Gold, DataStorage.Instance.Rock, DataStorage.Instance.Wood));
			foreach (string line in Host.Log)
				if (line.StartsWith("Error")) { Console.WriteLine(line); errors++; }
			Host.Log.Clear();
			if (LevelManager.Instance.suiRootRef.losserRef.gameObject.activeSelf)
			{
				Console.WriteLine("The town has fallen: the defeat panel is shown and the waves have stopped.");
				break;
			}
		}
		return errors == 0 ? 0 : 1;
	}
}
