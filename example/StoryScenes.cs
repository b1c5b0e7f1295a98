using UnityEngine;

/// <summary>
/// The scenes around the game: the first-run language picker (0_language), the intro slide show
/// (1_intro) and the outro panorama (6_outro).
/// </summary>
public static partial class Scenes
{
	/// <summary>The picker's buttons, named as SUILanguage matches them.</summary>
	static readonly string[] languageButtons = { "ro", "en", "it", "fr", "sp", "gr", "hun", "cz" };

	static partial void Language()
	{
		SUIRootMainMenu root = Add<SUIRootMainMenu>(Obj("SUIRootMainMenu"));
		SUILanguage language = Item<SUILanguage>(root.gameObject, "language", 1280, 720);
		root.languageRef = language;
		language.blackScreen = Item<GameObject2D>(language.gameObject, "blackScreen", 1280, 720);
		language.btns = new Button2D[languageButtons.Length];
		for (int i = 0; i < languageButtons.Length; i++)
		{
			language.btns[i] = Button(language.gameObject, languageButtons[i]);
			language.btns[i].transform.position = new Vector3(i * 1.2f - 4.2f, 0, 0);
		}
	}

	static partial void Intro()
	{
		Add<Messages>(Obj("Messages"));
		GameObject go = Obj("SlideShow");
		Add<AudioSource>(go);
		SlideShow show = Add<SlideShow>(go);
		show.sound = new AudioClip("intro", 30f);
		show.txtSubtitle = Label(go, "subtitle");
		// One slide for each intro text of the text files.
		show.slides = new GameObject2D[4];
		for (int i = 0; i < show.slides.Length; i++) show.slides[i] = Item<GameObject2D>(go, "slide_" + i, 1280, 720);
		show.delays = new[] { 7f, 7f, 7f, 7f };
	}

	static partial void Outro()
	{
		Add<Camera2D>(Obj("Camera2D"));
		Add<Messages>(Obj("Messages"));
		// A picture wider than the screen, panned from its left edge to its right one.
		GameObject go = Obj("Panorama");
		Add<AudioSource>(go);
		Panorama panorama = Add<Panorama>(go);
		panorama.itemWidth = 4000;
		panorama.itemHeight = 720;
		panorama.sound = new AudioClip("outro", 20f);
		panorama.txtSubtitle = Label(null, "subtitle");
	}
}
