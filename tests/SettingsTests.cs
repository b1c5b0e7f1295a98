/*
 * Checks the saved settings, on their file and on a save file's flags. A full set of settings is
 * saved once, then read back on a fresh run, and the file must not hold the text "<data>". A flag
 * given a value of another type must throw and keep its value. The tutorial flag must turn off and
 * on again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SettingsAreWrittenEncryptedAndReadBackOnTheNextRun(bool purchase)
	{
		// The first read makes the settings file, as the language scene does at start.
		Assert.Equal(DataManager.Language.None, DataManager.Instance.SelectedLanguage);
		DataManager.Instance.SelectedLanguage = DataManager.Language.IT;
		DataManager.Instance.VolumeMobile = 0.5f;
		DataManager.Instance.Quality = 2;
		DataManager.Instance.TopBastion = 7;
		DataManager.Instance.IsPurchase = purchase;
		// Saves all five values at once; exactly one settings.sav must then exist under the
		// persistent data path.
		DataManager.Instance.SaveDataToExtern();

		string[] files = Directory.GetFiles(Application.persistentDataPath, "settings.sav", SearchOption.AllDirectories);
		Assert.Single(files);
		Assert.DoesNotContain("<data>", File.ReadAllText(files[0]));

		// After NewRun, each value below must come back from that file.
		NewRun();
		Assert.Equal(DataManager.Language.IT, DataManager.Instance.SelectedLanguage);
		Assert.Equal(0.5f, DataManager.Instance.VolumeMobile);
		Assert.Equal(2, DataManager.Instance.Quality);
		Assert.Equal(7, DataManager.Instance.TopBastion);
		Assert.Equal(purchase, DataManager.Instance.IsPurchase);
	}

	[Fact]
	public void SettingAFlagWithAValueOfAnotherTypeFailsAndKeepsTheFlag()
	{
		SaveFile save = new SaveFile("flags", true);
		save.addFlag("topBastion", 7);
		// A string given to a flag made as an int throws an Exception with this exact message, and
		// the stored 7 stays.
		Assert.Equal("Wrong flag type", Assert.Throws<Exception>(() => save.setFlag("topBastion", "seven")).Message);
		Assert.Equal(7, save.getValueAsInt("topBastion"));
	}

	[Fact]
	public void TheTutorialStaysHiddenOnceTurnedOffAndShowsWhenTurnedOnAgain()
	{
		// A fresh run starts with the tutorial shown.
		Assert.True(DataManager.Instance.ShowTutorial);
		DataManager.Instance.ShowTutorial = false;
		Assert.False(DataManager.Instance.ShowTutorial);
		DataManager.Instance.ShowTutorial = true;
		Assert.True(DataManager.Instance.ShowTutorial);
	}
}
