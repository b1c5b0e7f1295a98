using UnityEngine;

/// <summary>
/// The host's scene building: the objects each scene holds, named, tagged and wired as the game's
/// scripts look them up, as Unity's scene files and inspector would give them. No art: renderers,
/// sprites and clips are blank.
/// </summary>
public static partial class Scenes
{
	/// <summary>Builds the scene of this name; Application.LoadLevel calls it through Host.SceneBuilder.</summary>
	public static void Build(string scene)
	{
		if (scene == "0_language") Language();
		else if (scene == "1_intro") Intro();
		else if (scene == "2_main_menu") MainMenu();
		else if (scene.StartsWith("3_story_season_")) Level(LevelManager.GameMode.Story);
		else if (scene.StartsWith("4_survival_season_")) Level(LevelManager.GameMode.Survival);
		else if (scene == "5_map") Map();
		else if (scene == "6_outro") Outro();
		else if (scene == "FBScene") Share();
		else Debug.LogWarning("The start builds no scene named " + scene);
	}

	// Each scene is built in a file of its own.
	static partial void Language();
	static partial void Intro();
	static partial void MainMenu();
	static partial void Map();
	static partial void Outro();
	static partial void Share();

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>A screen item of the given pixel size.</summary>
	static T Item<T>(GameObject parent, string name, int width = 200, int height = 100) where T : GameObject2D
	{
		T item = Add<T>(Obj(name, parent));
		item.itemWidth = width;
		item.itemHeight = height;
		return item;
	}

	static Label2D Label(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		Add<TextMesh>(go);
		return Add<Label2D>(go);
	}

	/// <summary>A clickable sprite: a 2D collider, a sprite and the given button script.</summary>
	static T Button<T>(GameObject parent, string name) where T : Button2D
	{
		GameObject go = Obj(name, parent);
		Add<BoxCollider2D>(go);
		Add<SpriteRenderer>(go);
		T button = Add<T>(go);
		button.itemWidth = 100;
		button.itemHeight = 100;
		return button;
	}

	static Button2D Button(GameObject parent, string name) { return Button<Button2D>(parent, name); }

	static Sprite[] Sprites(int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite();
		return sprites;
	}

	/// <summary>The objects nearly every scene holds: the cameras, the texts, the sounds and the ads.</summary>
	static void Common()
	{
		Add<Camera2D>(Obj("Camera2D"));
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(camera);
		Add<AntialiasingAsPostEffect>(camera);
		Add<Messages>(Obj("Messages"));
		SoundStorage sounds = Add<SoundStorage>(Obj("SoundStorage"));
		sounds.musicSounds = Clips(60f, "level_bg_0", "level_bg_1", "victory", "defeat");
		sounds.effSounds = Clips(1f, "advance", "click_cell", "click_tower", "no_enoght_resources", "pick_up",
			"pick_up_wood", "shoot_arrow", "shoot_bomb", "shoot_fire", "shoot_ice", "shoot_rocket", "shoot_water",
			"tower_contruction", "tower_finish_construction", "town_door_hit");
		foreach (TDCreep.Type type in System.Enum.GetValues(typeof(TDCreep.Type)))
		{
			string name = type.ToString().ToLower();
			sounds.effSounds = Append(sounds.effSounds, Clips(1f, name + "_wave", name + "_die"));
		}
		sounds.voiceSounds = new AudioClip[23];
		for (int i = 0; i < sounds.voiceSounds.Length; i++) sounds.voiceSounds[i] = new AudioClip("umal_" + i, 3f);
		Add<AdMob>(Obj("AdMob"));
	}

	static AudioClip[] Clips(float length, params string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++) clips[i] = new AudioClip(names[i], length);
		return clips;
	}

	static AudioClip[] Append(AudioClip[] a, AudioClip[] b)
	{
		AudioClip[] all = new AudioClip[a.Length + b.Length];
		a.CopyTo(all, 0);
		b.CopyTo(all, a.Length);
		return all;
	}
}
