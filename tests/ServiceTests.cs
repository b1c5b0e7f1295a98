using UnityEngine;
using Xunit;

/// <summary>The store, share and ad services, on their stand-ins.</summary>
public class ServiceTests : GameTest
{
	static void ChooseEnglish()
	{
		if (DataManager.Instance.SelectedLanguage == DataManager.Language.None) DataManager.Instance.SelectedLanguage = DataManager.Language.EN;
	}

	/// <summary>The purchase as the next run reads it, with the settings file, on its first language check.</summary>
	static bool PurchaseOnNextRun()
	{
		NewRun();
		Assert.Equal(DataManager.Language.EN, DataManager.Instance.SelectedLanguage);
		return DataManager.Instance.IsPurchase;
	}

	/// <summary>Opens the main menu and the game modes, as the player does.</summary>
	static UITDRoot OpenGameModes()
	{
		ChooseEnglish();
		Host.LoadScene("2_main_menu");
		Host.RunSeconds(2);
		UITDRoot root = GameObject.Find("UITDRoot").GetComponent<UITDRoot>();
		Assert.True(Host.Click(root.menuRef.fingerBtn.gameObject));
		Host.RunSeconds(1.5f);
		Assert.True(Host.Click(root.menuRef.playBtn.gameObject));
		Host.RunSeconds(1);
		return root;
	}

	[Theory]
	[InlineData("cancel")]
	[InlineData("error")]
	[InlineData("paid")]
	public void GameModesBuyBringsTheButtonsBackUnpaidAndLoadsSurvivalOncePaid(string answer)
	{
		UITDRoot root = OpenGameModes();
		// The menu's restore of purchases is switched off by DataStorage.ActiveStore: it never asks the store.
		Assert.DoesNotContain(Host.Log, l => l.Contains("#ERR"));
		UITDGameModes modes = root.gameModesRef;
		Assert.True(Host.Click(modes.survivalBtn.gameObject));
		Host.RunSeconds(0.5f);
		Assert.Equal(UITDButton.Type.Buy, modes.survivalBtn.type);
		if (answer == "paid") Soomla.StoreInventory.MarkPaid("tol_game", true);

		Assert.True(Host.Click(modes.survivalBtn.gameObject));
		Host.RunSeconds(0.1f);
		Assert.True(Soomla.StoreController.ServiceRunning);
		// The store service drops before the purchase is asked for.
		if (answer == "error") Soomla.StoreController.StopIabServiceInBg();
		Host.RunSeconds(3);
		if (answer == "paid")
		{
			Assert.Matches("^4_survival_season_[0-3]$", Application.loadedLevelName);
			Assert.True(PurchaseOnNextRun());
			return;
		}
		Assert.Equal(answer == "error", root.warningRef.Active);
		if (answer == "error")
		{
			Assert.Equal("An error has occurred. Check your internet connection.", root.warningRef.warning.transform.FindChild("Label").GetComponent<UILabel>().text);
			Host.RunSeconds(2);
		}
		Assert.Equal(modes.survivalBtn.InitPosition, modes.survivalBtn.transform.localPosition);
		Assert.Equal("2_main_menu", Application.loadedLevelName);
		Assert.False(PurchaseOnNextRun());
		AssertNoErrors();
	}

	[Theory]
	[InlineData("cancel")]
	[InlineData("error")]
	[InlineData("paid")]
	public void WinBuyFromBastionSixGoesBackToTheMenuUnpaidAndAdvancesOncePaid(string answer)
	{
		StartStory(6);
		Host.RunSeconds(1);
		SUIRoot root = LevelManager.Instance.suiRootRef;
		Defend(() => root.advancePanelRef.btnNextLevel.Active, 600);
		Assert.True(Host.Click(root.advanceBtnRef.gameObject));
		Host.RunSeconds(1);
		Assert.True(Host.Click(root.advancePanelRef.btnNextLevel.gameObject));
		Host.RunSeconds(1);
		SUIWinBuy buy = root.msgBoxRef.buyRef;
		Assert.True(root.msgBoxRef.ShowBuyWin);
		Assert.False(root.msgBoxRef.msgRef.Active);
		Assert.Equal(Messages.Instance.msg_BUY.Replace(" ", ""), buy.Text.Replace(" ", ""));
		if (answer == "paid") Soomla.StoreInventory.MarkPaid("tol_game", true);

		Assert.True(Host.Click(buy.btnOk.gameObject));
		Host.RunSeconds(0.1f);
		if (answer == "error") Soomla.StoreController.StopIabServiceInBg();
		Host.RunSeconds(0.5f);
		// The level stays while the store answers and the screen fades.
		Assert.Equal("3_story_season_1", Application.loadedLevelName);
		if (answer == "error")
			Assert.Equal(Messages.Instance.msg_ERR_PURCHASE.Replace(" ", ""), buy.Text.Replace(" ", ""));
		// A cancel or a purchase resumes and ends the waves; an error leaves the level as it is.
		Assert.Equal(answer == "error", LevelManager.Instance.townBaseRef.Enable);
		Host.RunSeconds(2);
		Assert.Equal(answer == "paid" ? "5_map" : answer == "cancel" ? "2_main_menu" : "3_story_season_1", Application.loadedLevelName);
		Assert.Equal(answer == "paid" ? 7 : 6, DataManager.Instance.Bastion);
		Assert.Equal(answer == "paid", PurchaseOnNextRun());
	}

	[Theory]
	[InlineData("2_main_menu", "MAIN")]
	[InlineData("3_story_season_1", "STORY")]
	[InlineData("5_map", "MAP")]
	[InlineData("4_survival_season_2", "SURVIVAL")]
	public void ShareScenePostsTheTextOfTheLastSceneAndGoesBackToIt(string lastScene, string text)
	{
		// Bastion 8 won, as the level menu and the advance leave it; the intro has loaded the texts
		// and no share button has set the social SDK up yet.
		ChooseEnglish();
		DataManager.Instance.Season = 1;
		DataManager.Instance.Level = 3;
		Host.LoadScene("1_intro");
		Host.Frame();
		Messages texts = Messages.Instance;
		DataStorage.Instance.LastScene = lastScene;
		Host.LoadScene("FBScene");
		Host.Frame();
		Assert.True(FB.IsLoggedIn);
		string expected = (string)typeof(Messages).GetField("social_DESCRIPTION_" + text).GetValue(texts);
		Assert.Equal(expected.Replace("XlevelX", "8"), FB.LastFeed["linkDescription"]);
		Assert.Equal(texts.social_TITLE, FB.LastFeed["linkName"]);
		Assert.Equal(lastScene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData("3_story_season_1", "STORY", "9")]
	[InlineData("4_survival_season_1", "SURVIVAL", "")]
	[InlineData("5_map", "MAP", "8")]
	public void ShareButtonOfALevelOrTheMapLogsInAndPostsItsText(string scene, string text, string bastion)
	{
		// Bastion 9: played, or on the map once bastion 8 is won.
		ChooseEnglish();
		DataManager.Instance.Season = 1;
		DataManager.Instance.Level = 3;
		Host.LoadScene(scene);
		Host.RunSeconds(1);
		SUIBtnFacebook button = GameObject.Find("btn_fb").GetComponent<SUIBtnFacebook>();
		Assert.True(DataStorage.Instance.FBInit);
		Assert.True(Host.Click(button.gameObject));
		Assert.True(FB.IsLoggedIn);
		string expected = (string)typeof(Messages).GetField("social_DESCRIPTION_" + text).GetValue(Messages.Instance);
		Assert.Equal(expected.Replace("XlevelX", bastion), FB.LastFeed["linkDescription"]);
		Assert.True(button.Enable);
		AssertNoErrors();
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void AdPluginIsSetUpAndGameModesAskForAnInterstitialOnEvenRolls(int seed)
	{
		// Seed 1 rolls odd, seed 4 even.
		Random.InitState(seed);
		bool even = Random.Range(0, 5) % 2 == 0;
		ChooseEnglish();
		Host.LoadScene("2_main_menu");
		Host.RunSeconds(2);
		Assert.NotEmpty(AdmobAd.Instance().InterstitialAdUnitId);
		Assert.NotNull(AdmobAdAgent.OnReceiveAdInterstitial);
		UITDRoot root = GameObject.Find("UITDRoot").GetComponent<UITDRoot>();
		Assert.True(Host.Click(root.menuRef.fingerBtn.gameObject));
		Host.RunSeconds(1.5f);
		Random.InitState(seed);
		Assert.True(Host.Click(root.menuRef.playBtn.gameObject));
		Assert.Equal(even, Host.Log.Exists(l => l.Contains("LOAD INTERSTITIAL")));
		Assert.Equal(even, Host.Log.Exists(l => l.Contains("INTERSTITIAL FAILS: No ad service.")));
		AssertNoErrors();
	}
}
