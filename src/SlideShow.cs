/*
 * Plays the intro: the clip starts silent and fades in, the slides show one at a time with
 * matching subtitles and a half-second screen fade at each change, and the scene moves to the main
 * menu after the last delay or at the first key press.
 */
using UnityEngine;
using System.Collections;

public class SlideShow : MonoBehaviour
{
	public GameObject2D[] slides;
	public float[] delays;
	public AudioClip sound;
	public Label2D txtSubtitle;
	bool isLoading;

	void Awake()
	{
		audio.volume = 0;
	}

	public IEnumerator Start()
	{
		Messages.Instance.Init();
		txtSubtitle.LengthMax = 80;
		audio.clip = sound;
		audio.Play();
		iTween.AudioTo( gameObject, iTween.Hash("volume",DataManager.Instance.VolumeMobile, "time", 2f));
		foreach(GameObject2D slide in slides)
			slide.Active = false;


		slides[0].Active = true;
		txtSubtitle.Text = Messages.Instance.introTxts[0];
		for(int i=1;i<slides.Length;i++)
		{
			// Waiting the delay minus one second, plus the two half-second fades, gives each slide
			// delays[i-1] seconds in total; e.g. a delay of 5 waits 4, then fades for 0.5 each
			// way.
			yield return new WaitForSeconds(delays[i-1]-1.0f);

		FadeScreen.Instance.FadeIn(0.5f);
		yield return new WaitForSeconds(0.5f);
			slides[i-1].Active = false;
			slides[i].Active = true;
			txtSubtitle.Text = Messages.Instance.introTxts[i];
			FadeScreen.Instance.FadeOut(0.5f);
		yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(delays[delays.Length-1]);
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
		isLoading = true;
		iTween.AudioTo( gameObject, iTween.Hash("volume",0, "time", 2f));
		FadeScreen.Instance.FadeIn(2f);
		yield return new WaitForSeconds(2f);		                           
		DataStorage.Instance.LoadScene("2_main_menu");// MAIN MENU
	}
}
