/*
 * Plays this object's audio with a one-second fade-in to DataManager's mobile volume, adding a
 * silent AudioSource if none exists, then follows DataManager's ChangeVolume events until
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class AudioMobile : MonoBehaviour {
	
	void OnEnable(){
		tag = "AudioMobile";
		if (audio == null) {
			gameObject.AddComponent<AudioSource> ().volume = 0;
		}		
		
		audio.playOnAwake = false;
		StartCoroutine("Init");		 	
	}

	IEnumerator Init(){
		yield return new WaitForSeconds(0.1f);
		
		audio.volume = 0;
		audio.Play();
		
		iTween.AudioTo(gameObject, iTween.Hash("volume", DataManager.Instance.VolumeMobile, "time", 1.0f));		
	}
		
	void Start(){
		DataManager.Instance.ChangeVolume += HandleChangeVolume;
	}

	/// <summary>
	/// Ignores _type, so every ChangeVolume event sets this volume.
	/// </summary>
	void HandleChangeVolume (float _volume, DataManager.VolumeType _type)
	{
		audio.volume = _volume;	
	}

	void OnDestroy(){
		DataManager.Instance.ChangeVolume -= HandleChangeVolume;		
	}
}
