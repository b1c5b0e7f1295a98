/*
 * Sets up the menu scene: it blacks out the screen and loads the message texts, then activates the
 * menu UI after a short delay and fades the screen in.
 */
using UnityEngine;
using System.Collections;

public class MenuContainer : MonoBehaviour
{
	/// <summary>
	/// References.
	/// </summary>
	public UITDRoot uiRootRef;
	public AudioSource audioBg;
	
	private IEnumerator Start()
	{
		FadeScreen.Instance.BlackScreen = true;
		Messages.Instance.Init();

		yield return new WaitForSeconds(0.1f);

		// OFF by default
		uiRootRef.Active = true;

		/// Activate fading
		yield return new WaitForSeconds(0.5f);
		FadeScreen.Instance.FadeOut(1);
	}
}
