/*
 * Banner that slides in half a second after being enabled, showing the localized level label with
 * the bastion number, and slides out two seconds later; its hidden position is 5% of the screen
 * height above the top.
 */
using UnityEngine;
using System.Collections;

public class SUIInfoBastion : SUI
{
	public Label2D txt;

	private void OnEnable()
	{
		StartCoroutine("Init");
	}

	private void Start()
    {
        visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(StartPosition3D.x,
		                             (Camera2D.Instance.Screen2D.Height + Camera2D.Instance.Screen2D.Height * 0.05f) / pixelsPerUnit,
		                             StartPosition3D.z);

        Hide();
    }

	private IEnumerator Init()
	{
		yield return new WaitForSeconds(0.5f);

		ShowWithMotion();
		txt.Text = Messages.Instance.menu_LEVEL + " " + DataManager.Instance.Bastion;

		yield return new WaitForSeconds(2);

		HideWithMotion();
	}
}
