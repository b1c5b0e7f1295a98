/*
 * Plays the game's scenes through the test host and checks the flow between them: advancing past a
 * bastion to the map, quitting by menu or Escape, the tutorial's steps, the final bastion,
 * survival scoring and the map's buttons. Each test enters a scene with StartStory or
 * Host.LoadScene. It then drives the scene with clicks, key presses and game seconds, and asserts
 * on the loaded scene name, the DataManager values and the UI state. Advance builds on Defend to
 * leave a bastion, and most tests finish with AssertNoErrors, so any logged error line fails them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest
{
	/// <summary>Plays until the town and the kills bring the next bastion's resources, then clicks advance and next.</summary>
	void Advance(bool wait = true)
	{
		SUIRoot root = LevelManager.Instance.suiRootRef;
		// The next-level button of the advance panel turning active is the sign taken for the
		// resources being reached; Defend fails the test if that has not happened within 600 game
		// seconds.
		Defend(() => root.advancePanelRef.btnNextLevel.Active, 600);
		Assert.True(root.advanceBtnRef.GetComponent<Button2D>().Enable);
		Assert.True(Host.Click(root.advanceBtnRef.gameObject));
		Host.RunSeconds(0.5f);
		Assert.True(Host.Click(root.advancePanelRef.btnNextLevel.gameObject));
		// With wait false the caller can check the level right after the click, before the 1.5
		// seconds that would otherwise run the fade.
		if (wait) Host.RunSeconds(1.5f);
	}

	static void PressEscape()
	{
		// The key is held for exactly one frame and released, so each call counts as one separate
		// press.
		Host.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Host.SetKey(KeyCode.Escape, false);
	}

	/// <summary>
	/// Line breaks are removed so a label's wrapped text can be compared with the message strings.
	/// </summary>
	static string Text(Label2D label) { return label.Text.Replace("\n", ""); }

	/// <summary>The handlers waiting for the fade to black, each of which runs once when it completes.</summary>
	static int FadeListeners()
	{
		// Reads the private FadeComplete delegate of the FadeScreen instance by reflection; null
		// means no handler is attached and counts as zero.
		Delegate listeners = (Delegate)typeof(FadeScreen).GetField("FadeComplete", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FadeScreen.Instance);
		return listeners == null ? 0 : listeners.GetInvocationList().Length;
	}

	[Fact]
	public void AdvancingAtTheNextLevelsResourcesSavesTheProgressAndLoadsTheMap()
	{
		// TopBastion starts at 5, so the check of 6 after NewRun shows the advance raised and
		// saved it.
		DataManager.Instance.TopBastion = 5;
		StartStory(5);
		Host.RunSeconds(1);
		SUIRoot root = LevelManager.Instance.suiRootRef;
		Assert.False(root.advanceBtnRef.GetComponent<Button2D>().Enable);
		Assert.False(root.advancePanelRef.btnNextLevel.Active);

		Advance(false);
		Assert.False(LevelManager.Instance.townBaseRef.Enable);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Creep"));
		Host.RunSeconds(1.5f);
		// Bastion 5 is season 0, level 4, since StartStory computes (5 - 1) / 5 and (5 - 1) % 5;
		// after advancing, season 1, level 0 is bastion 6.
		Assert.Equal("5_map", Application.loadedLevelName);
		Assert.Equal(1, DataManager.Instance.Season);
		Assert.Equal(0, DataManager.Instance.Level);
		// NewRun clears the singletons, so the values read after it must come from what was saved.
		NewRun();
		Assert.Equal(DataManager.Language.EN, DataManager.Instance.SelectedLanguage);
		Assert.Equal(6, DataManager.Instance.TopBastion);
		AssertNoErrors();
	}

	[Fact]
	public void FromBastionSixWithoutThePurchaseNextOpensTheBuyWindowAndPauses()
	{
		// Bastion 6 is season 1, level 0; GameTest marks tol_game unpaid, so next keeps this scene
		// and shows the buy window.
		StartStory(6);
		Advance();
		Assert.Equal("3_story_season_1", Application.loadedLevelName);
		Assert.True(LevelManager.Instance.suiRootRef.msgBoxRef.ShowBuyWin);
		Assert.True(LevelManager.Instance.isPaused);
		Assert.True(Time.timeScale < 0.001f);
		Assert.Equal(6, DataManager.Instance.Bastion);
		AssertNoErrors();
	}

	[Fact]
	public void TheMenuSpeedsUpAndItsQuitPausesThenResumesOrGoesToTheMainMenu()
	{
		StartStory(5);
		Host.RunSeconds(1);
		SUIRoot root = LevelManager.Instance.suiRootRef;
		Assert.True(Host.Click(root.menuRef.btnSpeedUp.gameObject));
		Assert.Equal(3f, Time.timeScale);

		Assert.True(Host.Click(root.menuRef.btnQuit.gameObject));
		Host.RunSeconds(1);
		Assert.True(LevelManager.Instance.isPaused);
		Assert.True(Time.timeScale < 0.001f);
		Assert.Equal(Messages.Instance.msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT, Text(root.msgBoxRef.quitRef.txt));
		Assert.True(Host.Click(root.msgBoxRef.quitRef.btnCancel.gameObject));
		// Cancelling restores the sped-up scale of 3 rather than 1, so the pause kept the earlier
		// speed.
		Assert.False(LevelManager.Instance.isPaused);
		Assert.Equal(3f, Time.timeScale);
		Host.RunSeconds(1);
		Assert.True(Host.Click(root.menuRef.btnSpeedUp.gameObject));
		Assert.Equal(1f, Time.timeScale);

		Assert.True(Host.Click(root.menuRef.btnQuit.gameObject));
		Host.RunSeconds(1);
		Assert.True(Host.Click(root.msgBoxRef.quitRef.btnOk.gameObject));
		Host.RunSeconds(1.5f);
		Assert.Equal("2_main_menu", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void TheQuitCancelledAtOnceResumesTheGameAndConfirmedAtOnceLeavesIt()
	{
		StartStory(5);
		Host.RunSeconds(1);
		SUIRoot root = LevelManager.Instance.suiRootRef;
		Assert.True(Host.Click(root.menuRef.btnQuit.gameObject));
		// Only one frame runs between opening the quit box and answering it, unlike the one-second
		// wait in the test above.
		Host.Frame();
		Assert.True(Host.Click(root.msgBoxRef.quitRef.btnCancel.gameObject));
		Host.RunSeconds(1);
		Assert.False(LevelManager.Instance.isPaused);
		Assert.Equal(1f, Time.timeScale);
		// Confirmed at once, the quit still fades to the main menu.
		Assert.True(Host.Click(root.menuRef.btnQuit.gameObject));
		Host.Frame();
		Assert.True(Host.Click(root.msgBoxRef.quitRef.btnOk.gameObject));
		Host.RunSeconds(1.5f);
		Assert.Equal("2_main_menu", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void EscapePressedTwiceFadesToTheMainMenu()
	{
		StartStory(5);
		PressEscape();
		PressEscape();
		Host.RunSeconds(1.5f);
		Assert.Equal("2_main_menu", Application.loadedLevelName);
		AssertNoErrors();
	}

	[Fact]
	public void TheFirstBastionsTutorialStepsAsThePlayerSelectsBuildsAndCollects()
	{
		StartStory(1);
		Host.RunSeconds(1.5f);
		SUITutorial tutorial = LevelManager.Instance.suiRootRef.tutorialRef;
		List<string> texts = Messages.Instance.tutsTxts;
		Assert.Equal(texts[0], Text(tutorial.txt));
		Assert.True(GameObject.FindWithTag("Arrow").activeSelf);
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		// Two arrow clicks go from text 0 to text 2; at that step the arrow and an unmarked cell
		// give false from Host.Click, and only the cell tagged CellArrow is accepted.
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(texts[2], Text(tutorial.txt));
		Assert.False(Host.Click(tutorial.btnArrow.gameObject));
		Assert.False(Host.Click(GameObject.Find("cell_90")));

		// The cell under the arrow, then the arrow tower pressed twice.
		Assert.True(Host.Click(GameObject.FindWithTag("CellArrow")));
		Host.RunSeconds(0.5f);
		GameObject arrowTower = LevelManager.Instance.suiRootRef.towersRef.towers[1].gameObject;
		Assert.True(Host.Click(arrowTower));
		Assert.True(Host.Click(arrowTower));
		Assert.Equal(texts[3], Text(tutorial.txt));
		// The waves do not loop yet; a later step turns Loop on.
		Assert.False(LevelManager.Instance.wavesRef.Loop);
		Host.RunSeconds(2);
		Assert.Equal(1, TDWave.waveCount);
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(texts[4], Text(tutorial.txt));

		// The first wave gone, the town: a building clicked collects and the second wave starts.
		Defend(() => Text(tutorial.txt) == texts[5], 120);
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(texts[6], Text(tutorial.txt));
		Host.RunSeconds(1);
		Assert.True(LevelManager.Instance.townBaseRef.Enable);
		Assert.True(Host.Click(LevelManager.Instance.townBaseRef.TownHall.gameObject));
		// The quarter-second step checks the wave count four times each game second, within a
		// 20-second limit.
		Defend(() => TDWave.waveCount == 2, 20, 0.25f);
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(texts[8], Text(tutorial.txt));

		// The second wave gone, any cell: the waves loop from then on.
		Defend(() => Text(tutorial.txt) == texts[9], 120);
		Host.RunSeconds(0.5f);
		Assert.True(Host.Click(GameObject.Find("cell_90")));
		Assert.Equal(texts[10], Text(tutorial.txt));
		Assert.True(LevelManager.Instance.wavesRef.Loop);

		// The next bastion's stock reached, it tells what advancing takes and points at the button.
		Defend(() => tutorial.Index == 12, 600);
		Assert.Contains(DataStorage.Instance.NextLevel.resource.wood.ToString(), Text(tutorial.txt));
		Assert.True(LevelManager.Instance.suiRootRef.advanceBtnRef.indicator.Show);
		Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(texts[12], Text(tutorial.txt));
		AssertNoErrors();
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(3, 1)]
	[InlineData(4, 3)]
	public void TheLaterTutorialBastionsStartTheWavesAfterTheirFirstSteps(int bastion, int steps)
	{
		StartStory(bastion);
		SUITutorial tutorial = LevelManager.Instance.suiRootRef.tutorialRef;
		Host.RunSeconds(1.5f);
		// steps is the number of texts shown before the waves: with 1 the loop clicks nothing, as
		// for bastions 2 and 3, and with 3, for bastion 4, it clicks twice.
		for (int i = 1; i < steps; i++) Assert.True(Host.Click(tutorial.btnArrow.gameObject));
		Assert.Equal(Messages.Instance.tutsTxts[tutorial.Index - 1], Text(tutorial.txt));
		Assert.True(LevelManager.Instance.townBaseRef.Enable);
		Host.RunSeconds(2);
		Assert.Equal(1, TDWave.waveCount);
		Assert.True(LevelManager.Instance.wavesRef.Loop);
		AssertNoErrors();
	}

	[Fact]
	public void AtTheFinalBastionOneSamurComesAfterWave24AndItsDeathWithTheTownAliveLeadsToTheOutro()
	{
		// Bastion 20 is season 3, level 4; reaching the outro stores season 4.
		StartStory(20);
		Assert.NotNull(GameObject.Find("portal(Clone)"));
		Assert.Null(GameObject.Find("cave(Clone)"));
		HashSet<TDCreep> samurs = new HashSet<TDCreep>();
		// The check runs every half game second for up to 900 seconds, and the set holds each
		// distinct samur seen, so Single shows exactly one appeared over the whole run.
		Defend(() =>
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Creep"))
				if (go.GetComponent<TDCreep>().type == TDCreep.Type.Samur)
				{
					samurs.Add(go.GetComponent<TDCreep>());
					Assert.True(TDWave.waveCount > 24);
					Assert.Equal(DataStorage.MobType.Boss, go.GetComponent<TDCreep>().mobType);
				}
			return Application.loadedLevelName == "6_outro";
		}, 900, 0.5f);
		Assert.Single(samurs);
		Assert.Equal(4, DataManager.Instance.Season);
		AssertNoErrors();
	}

	[Fact]
	public void TheWinnersQuitButtonFadesToTheMainMenu()
	{
		StartStory(20);
		Host.RunSeconds(1);
		// No script of the game shows the winner panel; the test shows it as a scene would.
		SUIWinner winner = LevelManager.Instance.suiRootRef.winnerRef;
		winner.ShowWithMotion();
		Host.RunSeconds(0.5f);
		Assert.True(Host.Click(winner.btnQuit.gameObject));
		Host.RunSeconds(1.5f);
		Assert.Equal("2_main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void SurvivalHasNoTutorialARandomPlatformEndlessWavesOfRandomCreepsAndScoresTheDead()
	{
		// This scene is loaded without StartStory, so the language is set here as StartStory would
		// set it.
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None) DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
		Host.LoadScene("4_survival_season_2");
		Host.Frame();
		Assert.Null(GameObject.Find("tutorial"));
		// GameTest seeds UnityEngine.Random with 7 before each test, which is what lets this
		// randomly chosen platform name be checked.
		Assert.Contains(Host.Log, line => line.StartsWith("Log: Platform name: platform_2"));
		HashSet<TDCreep.Type> types = new HashSet<TDCreep.Type>();
		Defend(() =>
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Creep")) types.Add(go.GetComponent<TDCreep>().type);
			return TDWave.waveCount == 8;
		}, 300, 0.5f);
		// Every creep type seen must be one of the level's creepTypes, and more than one must
		// appear.
		Assert.Subset(new HashSet<TDCreep.Type>(LevelManager.Instance.creepTypes), types);
		Assert.True(types.Count > 1);
		Assert.True(kills > 0);
		// The score must equal the creeps Defend killed, one point for each.
		Assert.Equal(kills, DataManager.Instance.Score);
		AssertNoErrors();
	}

	[Theory]
	[InlineData("btn_next", "3_story_season_1")]
	[InlineData("btn_back", "2_main_menu")]
	public void TheMapMarksTheConqueredBastionsMovesTheNewCoinAndOffersNextAndBack(string button, string scene)
	{
		StartStory(5);
		Advance();
		SUIRootMap map = GameObject.Find("SUIRootMap").GetComponent<SUIRootMap>();
		SUICoin[] coins = map.coinsRef.coins;
		// coins is indexed from zero, so coins[4] is bastion 5, just conquered, coins[5] is
		// bastion 6 and coins[19] is the twentieth.
		Assert.Equal(SUICoin.CoinType.Umal, coins[4].Type);
		Assert.Equal(SUICoin.CoinType.Samur, coins[5].Type);
		Assert.Equal(SUICoin.CoinType.Gate, coins[19].Type);
		Assert.False(map.menuRef.Active);

		// After 4.5 seconds the new_coin marker rests on bastion 6's coin and the map menu is
		// active.
		Host.RunSeconds(4.5f);
		Assert.Equal(coins[5].transform.position, GameObject.Find("new_coin").transform.position);
		Assert.True(map.menuRef.Active);
		Assert.Equal(Messages.Instance.ingame_BTN_NEXT_LEVEL, map.menuRef.txtNext.Text);
		// A second press before the fade completes leaves one handler to load the scene.
		Assert.True(Host.Click(GameObject.Find(button)));
		Assert.True(Host.Click(GameObject.Find(button)));
		Assert.Equal(1, FadeListeners());
		Host.RunSeconds(1);
		Assert.Equal(scene, Application.loadedLevelName);
		AssertNoErrors();
	}
}
