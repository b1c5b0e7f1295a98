/*
 * Drives the main menu scene with host clicks, swipes and simulated time, checking each page it
 * opens and which settings survive a new run. OpenMenu loads "2_main_menu" with a language chosen
 * and finds UITDRoot. Open then taps the fingerprint, clicks a button chosen from the menu and
 * waits for its page. SavedRun writes DataManager settings and starts a new run, so the menu reads
 * them back. UITDSeasons.selectedSeason is static, so the constructor resets it before each test.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Set by OpenMenu and null until it runs, so every test calls OpenMenu or Open first.
	/// </summary>
	UITDRoot root;

	public MenuTests()
	{
		// A static of the seasons page, as a fresh start of the game holds it.
		UITDSeasons.selectedSeason = 0;
	}

	/// <summary>Loads the main menu with a chosen language and runs until the fingerprint takes taps.</summary>
	void OpenMenu()
	{
		// A language is set only when none is chosen, so a saved choice is kept.
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None) DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
		Host.LoadScene("2_main_menu");
		Host.RunSeconds(2);
		root = GameObject.Find("UITDRoot").GetComponent<UITDRoot>();
	}

	/// <summary>Opens the menu, taps the fingerprint, clicks one of the revealed buttons and lets its page come in.</summary>
	void Open(System.Func<UITDMainMenu, UITDButton> button)
	{
		OpenMenu();
		// Tapping the fingerprint reveals the buttons within 1.5 seconds, and only then can the
		// chosen button take the click.
		Assert.True(Host.Click(root.menuRef.fingerBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.True(Host.Click(button(root.menuRef).gameObject));
		Host.RunSeconds(1);
		// An inactive menu shows that the chosen page has replaced it.
		Assert.False(root.menuRef.Active);
	}

	[Fact]
	public void FingerprintTapRevealsTheButtonsAndQuitFadesAndQuits()
	{
		OpenMenu();
		UITDMainMenu menu = root.menuRef;
		Assert.True(root.Active);
		Assert.False(menu.playBtn.Active);
		GameObject2D top = GameObject.Find("MenuLayers").GetComponent<MenuLayers>().layers[5];
		// Before the tap this layer sits away from its start position; once the buttons appear it
		// settles there, to three decimals.
		Assert.NotEqual(top.StartPosition.y, top.Y);

		Assert.True(Host.Click(menu.fingerBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.True(menu.playBtn.Active && menu.quitBtn.Active);
		Assert.Equal(top.StartPosition.y, top.Y, 3);
		Assert.Equal(menu.playBtn.InitPosition, menu.playBtn.transform.localPosition);

		Assert.True(Host.Click(menu.quitBtn.gameObject));
		Host.RunSeconds(0.5f);
		// Quit fades first, so the game has not quit after 0.5 seconds but has quit 1 second
		// later.
		Assert.False(Host.HasQuit);
		Host.RunSeconds(1);
		Assert.True(Host.HasQuit);
		AssertNoErrors();
	}

	/// <summary>Drags the mouse across the screen by dx pixels and lets go, as a swipe of the pages.</summary>
	static void Swipe(float dx)
	{
		// The press starts at the centre of the 1280x720 screen and is held for 20 frames after
		// the move, then 20 more frames let the page settle; a negative dx drags left and moves to
		// the next page.
		Host.SetMousePosition(new Vector3(640, 360, 0));
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMousePosition(new Vector3(640 + dx, 360, 0));
		Host.RunFrames(20);
		Host.SetMouseButton(0, false);
		Host.RunFrames(20);
	}

	/// <summary>Settings saved by an earlier run, read back on this one.</summary>
	static void SavedRun(int topBastion, bool purchase = false)
	{
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None) DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
		DataManager.Instance.TopBastion = topBastion;
		DataManager.Instance.IsPurchase = purchase;
		// Saved before NewRun, so that the fresh run loads these values.
		DataManager.Instance.SaveDataToExtern();
		NewRun();
	}

	[Fact]
	public void StoryOpensLevelsUpToTheTopBastionAndTheChoiceLoadsItsSeason()
	{
		SavedRun(7);
		Open(m => m.playBtn);
		UITDGameModes modes = root.gameModesRef;
		UITDLevels levels = root.levelsRef;
		Assert.True(modes.Active);
		Assert.True(Host.Click(modes.storyBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.False(modes.Active);
		Assert.True(root.seasonsRef.Active && levels.Active);
		Swipe(-300);
		// One 300-pixel left swipe moves from season 0 to season 1.
		Assert.Equal(1, UITDSeasons.selectedSeason);

		// Back returns to the game modes; Story comes back to the first season, all of it open.
		Assert.True(Host.Click(root.seasonsRef.backBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.True(modes.Active);
		Assert.False(root.seasonsRef.Active);
		Assert.True(Host.Click(modes.storyBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.Equal(0, UITDSeasons.selectedSeason);
		Assert.All(levels.unlockedBtns, b => Assert.True(b.Active));

		Swipe(-300);
		// With top bastion 7, season 1 opens only its first two of five levels, and the second is
		// labelled "7".
		Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(levels.unlockedBtns, b => b.Active));
		Assert.Equal(new[] { false, false, true, true, true }, System.Array.ConvertAll(levels.lockedBtns, b => b.Active));
		Assert.Equal("7", levels.unlockedBtns[1].Label);
		Swipe(-233);
		Assert.Equal(2, UITDSeasons.selectedSeason);
		Assert.All(levels.unlockedBtns, b => Assert.False(b.Active));
		// A 233-pixel swipe moves one season either way, so this returns to season 1 before its
		// level is chosen.
		Swipe(233);

		Assert.True(Host.Click(levels.unlockedBtns[1].gameObject));
		// The click starts a scene load, which must finish within 3 seconds.
		RunUntil(() => Application.loadedLevelName != "2_main_menu", 3);
		Assert.Equal("3_story_season_1", Application.loadedLevelName);
		Assert.Equal(7, DataManager.Instance.Bastion);
		AssertNoErrors();
	}

	[Fact]
	public void GameModesBackReturnsToTheMenu()
	{
		Open(m => m.playBtn);
		Assert.True(Host.Click(root.gameModesRef.backBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.False(root.gameModesRef.Active);
		Assert.True(root.menuRef.Active && root.menuRef.playBtn.Active);
		AssertNoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SurvivalLoadsASurvivalSeasonWithThePurchaseElseTurnsIntoBuy(bool purchase)
	{
		SavedRun(1, purchase);
		Open(m => m.playBtn);
		UITDButton survival = root.gameModesRef.survivalBtn;
		Assert.True(Host.Click(survival.gameObject));
		// With the purchase, survival loads one of the four survival season scenes; without it the
		// menu stays and the button becomes a Buy button with the buy sprite on both its
		// background and its image button.
		Host.RunSeconds(2.5f);
		if (purchase)
			Assert.Matches("^4_survival_season_[0-3]$", Application.loadedLevelName);
		else
		{
			Assert.Equal("2_main_menu", Application.loadedLevelName);
			Assert.Equal(UITDButton.Type.Buy, survival.type);
			Assert.Equal("buy_button", survival.transform.FindChild("Background").GetComponent<UISprite>().spriteName);
			Assert.Equal("buy_button", survival.GetComponent<UIImageButton>().normalSprite);
		}
		AssertNoErrors();
	}

	[Fact]
	public void SettingsSetTheVolumeEverywhereKeepTheQualityAndTheLanguageButtonGoesToLanguages()
	{
		Open(m => m.settingsBtn);
		UITDSettings settings = root.settingsRef;
		Assert.True(settings.Active);
		Assert.True(Host.Click(settings.volumeBtns[1].gameObject));
		Assert.True(Host.Click(settings.qualityBtns[2].gameObject));
		// The second volume button sets 0.5, which also reaches the menu's background music at
		// once.
		Assert.Equal(0.5f, DataManager.Instance.VolumeMobile);
		Assert.Equal(0.5f, GameObject.Find("MenuContainer").GetComponent<MenuContainer>().audioBg.volume);
		NewRun();
		Assert.Equal(DataManager.Language.EN, DataManager.Instance.SelectedLanguage);
		Assert.Equal(0.5f, DataManager.Instance.VolumeMobile);
		// Volume, quality and language read back the same after NewRun, so the settings page saves
		// them as they change.
		Assert.Equal(4, DataManager.Instance.Quality);

		Assert.True(Host.Click(settings.languageBtn.gameObject));
		RunUntil(() => Application.loadedLevelName == "0_language", 2);
		// The language button clears the chosen language and loads "0_language".
		Assert.Equal(DataManager.Language.None, DataManager.Instance.SelectedLanguage);
		AssertNoErrors();
	}

	[Fact]
	public void MusicCheckboxesCheckTheBoxOfTheVolumeAndAClickSetsIt()
	{
		Open(m => m.settingsBtn);
		Assert.Equal(1f, DataManager.Instance.VolumeMobile);
		UITDCheckbox full = GameObject.Find("checkbox_5").GetComponent<UITDCheckbox>();
		UITDCheckbox box = GameObject.Find("checkbox_3").GetComponent<UITDCheckbox>();
		Assert.True(full.isChecked);
		Assert.True(Host.Click(box.gameObject));
		Assert.True(box.isChecked);
		Assert.False(full.isChecked);
		// The full-volume default checks box 5; clicking box 3 unchecks it and sets 0.6, so only
		// one box stays checked.
		Assert.Equal(0.6f, DataManager.Instance.VolumeMobile, 4);
		AssertNoErrors();
	}

	[Fact]
	public void HelpPagesSlideForwardAndBackAndBackReturnsToTheMenu()
	{
		Open(m => m.helpBtn);
		UITDHelp help = root.helpRef;
		Assert.True(help.Active);
		// The tenth info button carries the air tower's text.
		Assert.Equal(Messages.Instance.info_AIR_TOWER, help.slide.infoBtns[9].transform.FindChild("txt").GetComponent<Label2D>().Text);
		Assert.Equal(0, help.slide.transform.localPosition.x, 0);
		Swipe(-400);
		float forward = help.slide.transform.localPosition.x;
		// The slide starts at x 0, and a 400-pixel left swipe moves it past -600.
		Assert.True(forward < -600, "forward at " + forward);
		Swipe(400);
		// Swiping back must move it more than 600 to the right of the forward stop.
		Assert.True(help.slide.transform.localPosition.x > forward + 600);

		Assert.True(Host.Click(help.backBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.False(help.Active);
		Assert.True(root.menuRef.Active && root.menuRef.playBtn.Active);
		AssertNoErrors();
	}

	[Fact]
	public void WarningShowsItsTextThenHidesAndTheShareButtonLogsInAndPostsTheMainFeed()
	{
		OpenMenu();
		UITDWarning warning = root.warningRef;
		warning.Show("No connection.");
		Host.RunSeconds(1);
		Assert.True(warning.Active);
		// Within a second the warning has slid in to its initial position with the given text, and
		// 3 seconds later it has hidden.
		Assert.Equal("No connection.", warning.warning.transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal(warning.warning.InitPosition, warning.warning.transform.localPosition);
		Host.RunSeconds(3);
		Assert.False(warning.Active);

		Assert.True(Host.Click(root.facebookRef.fbBtn.gameObject));
		Assert.Equal("2_main_menu", DataStorage.Instance.LastScene);
		Assert.True(FB.IsLoggedIn);
		Assert.NotEmpty(Messages.Instance.social_DESCRIPTION_MAIN);
		// The share click records the menu as the last scene and posts the feed with the main
		// description and the title from Messages.
		Assert.Equal(Messages.Instance.social_DESCRIPTION_MAIN, FB.LastFeed["linkDescription"]);
		Assert.Equal(Messages.Instance.social_TITLE, FB.LastFeed["linkName"]);
		AssertNoErrors();
	}
}
