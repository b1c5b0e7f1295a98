using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void NamedClipsPlayOnPooledSoundObjectsAtTheSavedVolume()
	{
		DataManager.Instance.VolumeMobile = 0.4f;
		StartStory(5);
		AudioSource music = LevelManager.Instance.bgSoundRef.audio;
		Assert.StartsWith("level_bg_", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
		Assert.Equal(0.4f, music.volume);

		// An air tower built on a cell: its construction sound loops on its base.
		Assert.True(Host.Click(GameObject.Find("cell_91")));
		GameObject button = GameObject.Find("tower_Air");
		Host.Click(button);
		Host.Click(button);
		AudioSource building = GameObject.Find("base").audio;
		Assert.Equal("tower_contruction", building.clip.name);
		Assert.True(building.loop);

		// Its shots, faster than their one-second clip, play on the sound pool's objects, which grow
		// to two and are then reused.
		Transform pool = LevelManager.Instance.poolSoundEffRef.transform;
		RunUntil(() => pool.childCount == 2, 60);
		AudioSource shot = pool.GetChild(0).audio;
		Assert.Equal("shoot_rocket", shot.clip.name);
		Assert.False(shot.loop);
		Assert.Equal(0.4f, shot.volume);
		Assert.Equal("AudioMobile", shot.tag);
		Host.RunSeconds(5);
		Assert.Equal(2, pool.childCount);

		// An unknown name only warns.
		SoundStorage.Instance.PlayMobile("no_such_clip", LevelManager.Instance.bgSoundRef, SoundStorage.SoundType.Music);
		Assert.Contains("Warning: Sound - no_such_clip - is not in list!", Host.Log);
		Assert.StartsWith("level_bg_", music.clip.name);

		// A music object fades in to the volume and follows its changes, as the sounds do.
		GameObject musicGo = new GameObject("music");
		AudioSource menuMusic = musicGo.AddComponent<AudioSource>();
		menuMusic.clip = new AudioClip("menu", 60f);
		musicGo.AddComponent<AudioMobile>();
		Host.RunSeconds(0.3f);
		Assert.InRange(menuMusic.volume, 0.01f, 0.39f);
		Host.RunSeconds(0.9f);
		Assert.True(menuMusic.isPlaying);
		Assert.Equal(0.4f, menuMusic.volume);
		DataManager.Instance.VolumeMobile = 0.7f;
		Assert.Equal(0.7f, menuMusic.volume);
		Assert.Equal(0.7f, music.volume);
		Assert.Equal(0.7f, shot.volume);
		AssertNoErrors();
	}
}
