/*
 * Plays the opening scenes as a player would: the language picker on a first run, the intro
 * slideshow and the outro panorama. Each of these ends in the main menu, either on its own or at
 * once when a key is pressed. A later run with a saved language goes from the language scene
 * straight to the menu. Choose keeps the language scene's order: the settings must still hold no
 * language when it sets one.
 */
using UnityEngine;
using Xunit;

public class StoryScenesTests : GameTest
{
	/// <summary>The language scene reads the settings file first, then the picker sets the language.</summary>
	static void Choose(DataManager.Language language)
	{
		// Fails if a language is already stored, so each test must start from empty settings.
		Assert.Equal(DataManager.Language.None, DataManager.Instance.SelectedLanguage);
		DataManager.Instance.SelectedLanguage = language;
	}

	[Fact]
	public void FirstRunChoosesTheLanguageOnceFadesToTheIntroAndLaterRunsGoToTheMenu()
	{
		Host.LoadScene("0_language");
		Host.RunSeconds(1);
		Assert.True(Host.Click(GameObject.Find("fr")));
		// The second click, on Italian, changes nothing: the first choice stands.
		Assert.True(Host.Click(GameObject.Find("it")));
		Assert.Equal(DataManager.Language.FR, DataManager.Instance.SelectedLanguage);

		// The screen had faded in, so the fade to black takes its whole two seconds.
		Host.RunSeconds(1.9f);
		Assert.Equal("0_language", Application.loadedLevelName);
		// The intro must load within another 0.3 s, checked every thirtieth of a second.
		RunUntil(() => Application.loadedLevelName == "1_intro", 0.3f, 1f / 30f);

		NewRun();
		Assert.Equal(DataManager.Language.FR, DataManager.Instance.SelectedLanguage);
		// With French saved, one frame of the language scene is enough to reach the menu.
		Host.LoadScene("0_language");
		Host.Frame();
		Assert.Equal("2_main_menu", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void IntroShowsEachSlideWithItsSubtitleThenTheMenuAndAnyKeySkips()
	{
		Choose(DataManager.Language.IT);
		Host.LoadScene("1_intro");
		Host.Frame();
		SlideShow show = GameObject.Find("SlideShow").GetComponent<SlideShow>();
		Assert.StartsWith("Uno dopo l'altro", show.txtSubtitle.Text);
		for (int i = 0; i < show.slides.Length; i++)
		{
			// Each slide must turn on within ten seconds, with the subtitle at its index in
			// introTxts and no other slide on.
			RunUntil(() => show.slides[i].Active, 10);
			Assert.Equal(Messages.Instance.introTxts[i], show.txtSubtitle.Text);
			Assert.Single(show.slides, slide => slide.Active);
		}
		RunUntil(() => Application.loadedLevelName == "2_main_menu", 10);

		Host.LoadScene("1_intro");
		Host.RunSeconds(1);
		// Space pressed after one second must reach the menu within 2.2 s.
		Host.SetKey(KeyCode.Space, true);
		RunUntil(() => Application.loadedLevelName == "2_main_menu", 2.2f);
		AssertNoErrors();
	}

	[Fact]
	public void OutroPansWithItsTextThenTheMenuAndAnyKeySkips()
	{
		Choose(DataManager.Language.EN);
		Host.LoadScene("6_outro");
		Host.RunSeconds(10);
		Panorama panorama = GameObject.Find("Panorama").GetComponent<Panorama>();
		Assert.StartsWith("The last bastion is free.", panorama.txtSubtitle.Text);
		// After ten seconds the panorama must have moved past x = -1000.
		Assert.True(panorama.X < -1000);
		RunUntil(() => Application.loadedLevelName == "2_main_menu", 12);

		Host.LoadScene("6_outro");
		Host.RunSeconds(1);
		Host.SetKey(KeyCode.Space, true);
		RunUntil(() => Application.loadedLevelName == "2_main_menu", 2.2f);
		AssertNoErrors();
	}
}
