/*
 * Plays the outro clip, fades its volume up over three seconds and slides this 2D image left until
 * its right edge meets the screen's, then fades to the main menu one second before the clip ends
 * or at the first key press.
 */
using System.Collections;
using UnityEngine;

public class Panorama : GameObject2D
{
	public AudioClip sound;
	public Label2D txtSubtitle;
	bool isLoading;

	IEnumerator Start()
	{
		Messages.Instance.Init();
		isLoading = false;
		audio.clip = sound;
		audio.Play();
		iTween.AudioTo( gameObject, iTween.Hash("volume",DataManager.Instance.VolumeMobile, "time", 3f));
		iTween.MoveTo(gameObject, iTween.Hash("x", (-Width+Camera2D.Instance.Screen2D.Width)/pixelsPerUnit , "time", sound.length+2, "easetype", iTween.EaseType.linear));
		txtSubtitle.Text = Messages.Instance.outroTxts[0];
		yield return new WaitForSeconds(sound.length-1);
		if(!isLoading)
			StartCoroutine("NextScene");
	}

	void Update () 
	{
		if(Input.anyKeyDown && !isLoading)
		{
			StartCoroutine("NextScene");
		}
	}

	IEnumerator NextScene()
	{
		StopCoroutine("Start");
		// Set before the fade so that later key presses, and the end of Start, do not start
		// NextScene again.
		isLoading = true;
		iTween.AudioTo( gameObject, iTween.Hash("volume",0, "time", 2f));
		FadeScreen.Instance.FadeIn(2f);
		yield return new WaitForSeconds(2f);		                           
		DataStorage.Instance.LoadScene("2_main_menu");// MAIN MENU
	}
}
