/*
 * Button that spins its eff sprite at 10 degrees per second and pulses its alpha between 0.25 and
 * 0.75.
 */
using UnityEngine;

public class UITDButtonFinger : UITDButton {

	public UISprite eff;
	
	// ---------------------------
	void LateUpdate () 
	{
		eff.transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime);
		eff.color = new Color(1, 1, 1, (Mathf.Sin(Time.time) + 1)/4f + 0.25f);
	}

}
