/*
 * A scene singleton set in Awake holds music, effect and voice clips and plays one by name on a
 * given object, tagging that object and using the mobile volume setting.
 */
using UnityEngine;

public class SoundStorage : MonoBehaviour {

	public static SoundStorage Instance;
	public AudioClip[] musicSounds;
	public AudioClip[] effSounds;
	public AudioClip[] voiceSounds;

	void Awake(){
		Instance = this;
	}

	public enum SoundType{
		None,
		Effect,
		Music,
		Voice
	};
	

	public void PlayMobile(string soundName, GameObject target, SoundType type = SoundType.Effect, bool loop = false)
	{

		//Find the clip in vector from name
		int foundClipI=-1;
		
		// Any type other than Effect or Music, including None, searches the voice clips.
		AudioClip[] clipToSearch;
		if(type == SoundType.Effect){
			clipToSearch = effSounds;
		}else if(type == SoundType.Music){
			clipToSearch = musicSounds;
		}else{
			clipToSearch = voiceSounds;
		}
		
		// The search does not stop at the first match, so with repeated names the last one plays;
		// an unknown name only logs a warning.
		for(int i = 0; i<clipToSearch.Length; i++)
		{
			if(clipToSearch[i].name == soundName)
			{
				foundClipI=i;
			}
		}
		
		if(foundClipI == -1)
		{
			Debug.LogWarning("Sound - "+soundName+" - is not in list!");
			return;
		}
		
		//Need to set these accordingly all the time, because of GUI values volume control.
		target.tag = "AudioMobile";
		if(target.audio == null){
			target.AddComponent<AudioSource>();
		}
		target.audio.loop=loop;
		target.audio.volume = DataManager.Instance.VolumeMobile;
		target.audio.clip = clipToSearch[foundClipI];
		target.audio.Play();
	}

	void OnDestroy()
	{

	}
}
