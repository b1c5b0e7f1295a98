using UnityEngine;

/// <summary>
/// The main menu (2_main_menu): MenuContainer, the NGUI root UITDRoot with the menu's panels, and
/// MenuLayers with the picture's layers. The root and the panels that a script turns on start off;
/// the buttons inside a panel start on and are laid out when their panel first turns on.
/// </summary>
public static partial class Scenes
{
	static partial void MainMenu()
	{
		Common();
		MenuContainer container = Add<MenuContainer>(Obj("MenuContainer"));
		GameObject music = Obj("audioBg", container.gameObject);
		container.audioBg = Add<AudioSource>(music);
		Add<AudioMobile>(music);
		Add<RestoreTransaction>(Obj("RestoreTransaction"));

		GameObject rootGo = Obj("UITDRoot");
		Add<UIRoot>(rootGo);
		UITDRoot root = Add<UITDRoot>(rootGo);
		container.uiRootRef = root;

		// The main menu: the fingerprint first, the four buttons once it is tapped.
		UITDMainMenu menu = root.menuRef = Panel<UITDMainMenu>(root, "UITDMainMenu");
		menu.rootRef = root;
		menu.fingerBtn = TDButton<UITDButtonFinger>(menu, "fingerBtn", UITDButton.Type.FingerPrint, 50, 50);
		((UITDButtonFinger)menu.fingerBtn).eff = Add<UISprite>(Obj("eff", menu.fingerBtn.gameObject));
		menu.playBtn = TDButton<UITDButton>(menu, "playBtn", UITDButton.Type.NewGame, 20, 20, -1, UITDLabel.Type.NewGame);
		menu.settingsBtn = TDButton<UITDButton>(menu, "settingsBtn", UITDButton.Type.Options, 40, 20, -1, UITDLabel.Type.Options);
		menu.helpBtn = TDButton<UITDButton>(menu, "helpBtn", UITDButton.Type.Info, 60, 20);
		menu.quitBtn = TDButton<UITDButton>(menu, "quitBtn", UITDButton.Type.Quit, 80, 20, -1, UITDLabel.Type.Quit);

		// The main menu hides the black overlay as it shows; the other pages fade it in.
		root.blackScreenRef = Add<UIBlackScreen>(Obj("UIBlackScreen", rootGo));

		UITDGameModes modes = root.gameModesRef = Panel<UITDGameModes>(root, "UITDGameModes");
		modes.rootRef = root;
		modes.backBtn = TDButton<UITDButton>(modes, "backBtn", UITDButton.Type.Back, 50, 10);
		modes.storyBtn = TDButton<UITDButton>(modes, "storyBtn", UITDButton.Type.Story, 30, 50, -1, UITDLabel.Type.Story);
		modes.survivalBtn = TDButton<UITDButton>(modes, "survivalBtn", UITDButton.Type.Survival, 70, 50, -1, UITDLabel.Type.Survival);

		// The seasons on a carousel 2.2 screens wide, one every 0.4 screen.
		UITDSeasons seasons = root.seasonsRef = Panel<UITDSeasons>(root, "UITDSeasons");
		seasons.rootRef = root;
		seasons.backBtn = TDButton<UITDButton>(seasons, "backBtn", UITDButton.Type.Back, 50, 10);
		seasons.carouselRef = Add<UITDCarousel>(Obj("carousel", seasons.gameObject));
		seasons.carouselRef.infoBtns = new UITDItem[4];
		for (int i = 0; i < 4; i++)
		{
			UITDSeason season = TDItem<UITDSeason>(seasons.carouselRef, "season_" + i, 50 + 40 * i, 60);
			season.sprite = Add<UISprite>(season.gameObject);
			season._index = i;
			seasons.carouselRef.infoBtns[i] = season;
		}

		UITDLevels levels = root.levelsRef = Panel<UITDLevels>(root, "UITDLevels");
		levels.rootRef = root;
		levels.lockedBtns = new UITDButton[5];
		levels.unlockedBtns = new UITDButton[5];
		for (int i = 0; i < 5; i++)
		{
			levels.lockedBtns[i] = TDButton<UITDButton>(levels, "locked_" + i, UITDButton.Type.None, 20 + 15 * i, 25);
			levels.unlockedBtns[i] = TDButton<UITDButton>(levels, "level_" + i, UITDButton.Type.Level, 20 + 15 * i, 25, i);
		}

		UITDVolume volume = root.volumeRef = Panel<UITDVolume>(root, "UITDVolume");
		volume.rootRef = root;
		volume.volumeBtn = TDButton<UITDButton>(volume, "volumeBtn", UITDButton.Type.Volume, 90, 90);
		modes.volumeBtn = volume;

		UITDSettings settings = root.settingsRef = Panel<UITDSettings>(root, "UITDSettings");
		settings.rootRef = root;
		settings.backBtn = TDButton<UITDButton>(settings, "backBtn", UITDButton.Type.Back, 50, 10);
		settings.languageBtn = TDButton<UITDButton>(settings, "languageBtn", UITDButton.Type.Language, 50, 30);
		settings.volumeBtns = new UITDButton[3];
		settings.qualityBtns = new UITDButton[3];
		for (int i = 0; i < 3; i++)
		{
			settings.volumeBtns[i] = TDButton<UITDButton>(settings, "volume_" + i, UITDButton.Type.Volume, 30 + 20 * i, 70, i);
			settings.qualityBtns[i] = TDButton<UITDButton>(settings, "quality_" + i, UITDButton.Type.Quality, 30 + 20 * i, 50, i);
		}
		// The music checkboxes, copied from their template when the page first starts.
		UITDRootCheckbox boxes = Add<UITDRootCheckbox>(Obj("music", settings.gameObject));
		GameObject box = Obj("checkbox", boxes.gameObject);
		Add<BoxCollider>(box);
		Add<UISprite>(Obj("Background", box));
		Add<UICheckbox>(box);
		boxes.checkbox = Add<UITDCheckbox>(box);

		UITDHelp help = root.helpRef = Panel<UITDHelp>(root, "UITDHelp");
		help.rootRef = root;
		help.backBtn = TDButton<UITDButton>(help, "backBtn", UITDButton.Type.Back, 50, 10);
		help.slide = Add<UITDSlide>(Obj("slide", help.gameObject));
		help.slide.infoBtns = new UITDItem[10];
		for (int i = 0; i < 10; i++)
		{
			UITDItem page = help.slide.infoBtns[i] = TDItem<UITDItem>(help.slide, "info_" + i, 20 + 18 * i, 50);
			Label(page.gameObject, "txt");
		}

		root.warningRef = Panel<UITDWarning>(root, "UITDWarning");
		root.warningRef.warning = TDButton<UITDButton>(root.warningRef, "warning", UITDButton.Type.None, 50, 20);

		UITDFacebook facebook = root.facebookRef = Panel<UITDFacebook>(root, "UITDFacebook");
		facebook.rootRef = root;
		facebook.fbBtn = TDButton<UITDButton>(facebook, "fbBtn", UITDButton.Type.Facebook, 10, 90);
		rootGo.SetActive(false);

		// The picture behind the menu; its top layer slides in on the first tap of the fingerprint.
		MenuLayers layers = Add<MenuLayers>(Obj("MenuLayers"));
		layers.fingerBtn = menu.fingerBtn;
		layers.layers = new GameObject2D[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject2D layer = layers.layers[i] = Add<GameObject2D>(Obj("layer_" + i, layers.gameObject));
			layer.itemWidth = Screen.width;
			layer.itemHeight = Screen.height;
		}
	}

	/// <summary>A page under the UI root, off until a script turns it on.</summary>
	static T Panel<T>(UITDRoot root, string name) where T : UITDParent
	{
		T panel = Add<T>(Obj(name, root.gameObject));
		panel.gameObject.SetActive(false);
		return panel;
	}

	/// <summary>An item anchored at the bottom left, moved by x and y percent of the screen.</summary>
	static T TDItem<T>(Component parent, string name, float x, float y) where T : UITDItem
	{
		return Place(Add<T>(Obj(name, parent.gameObject)), x, y);
	}

	static T Place<T>(T item, float x, float y) where T : UITDItem
	{
		item.itemWidth = 300;
		item.itemHeight = 150;
		item.offsetPossition = new Vector2(x, y);
		return item;
	}

	/// <summary>An NGUI button: a collider, the image button, its "Background" sprite and "Label".</summary>
	static T TDButton<T>(Component parent, string name, UITDButton.Type type, float x, float y, int index = -1,
		UITDLabel.Type text = UITDLabel.Type.None) where T : UITDButton
	{
		GameObject go = Obj(name, parent.gameObject);
		Add<BoxCollider>(go);
		Add<UIImageButton>(go);
		Add<UISprite>(Obj("Background", go));
		GameObject label = Obj("Label", go);
		Add<UILabel>(label);
		Add<UITDLabel>(label).type = text;
		T button = Place(Add<T>(go), x, y);
		button.type = type;
		button._index = index;
		return button;
	}
}
