/*
 * Sound toggle button shown beside the menu. Its sprites mirror DataManager.Instance.VolumeMobile
 * (1 on, 0 off). When the menu raises FingerTouch, it flies from the menu's finger button to its
 * InitPosition, and only after landing does it accept clicks, each of which flips the sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITDVolume : UITDParent
{
	public UITDRoot rootRef;
	public UITDButton volumeBtn;

	bool oneTime;

	void OnEnable()
	{
		// Any volume above 0 shows as on; SetBtnVolume then writes back exactly 1 or 0.
		if(DataManager.Instance.VolumeMobile > 0)
		{
			SetBtnVolume(true);
		}
		else
		{
			SetBtnVolume(false);
		}

		StartCoroutine("Init");
	}

	IEnumerator Init()
	{
		yield return new WaitForSeconds(0.1f);

		// The first run subscribes to FingerTouch and parks the button on the finger button; later
		// enables run HandleFingerTouch straight away.
		if(!oneTime)
		{
			rootRef.menuRef.FingerTouch += HandleFingerTouch;
			volumeBtn.transform.localPosition = rootRef.menuRef.fingerBtn.transform.localPosition;
			
			oneTime = true;
		}
		else
		{
			HandleFingerTouch();
		}
	}

	private void HandleFingerTouch()
	{
		// A button already resting at InitPosition is left alone, so a repeat touch doesn't
		// restart the flight.
		if(volumeBtn.transform.localPosition == volumeBtn.InitPosition)
		{
			return;
		}

		// z is 0 during the flight and is set to -3 in CompleteBtnTrans once the button lands.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

		volumeBtn.transform.localPosition = rootRef.menuRef.fingerBtn.transform.localPosition;
		
		Show();
	}

	private void CompleteBtnTrans(UITDButton btn)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -3);
		
		btn.Click += HandleClick;
	}
	private void HandleClick(UITDButton btn)
	{
		switch(btn.type)
		{
		case UITDButton.Type.Volume:
			// The current normalSprite holds the on/off state: "sound_off" means switch on.
			if(btn.GetComponent<UIImageButton>().normalSprite == "sound_off")
			{
				SetBtnVolume(true);
			}
			else
			{
				SetBtnVolume(false);
			}
			break;
		}

		iTween.ShakePosition(volumeBtn.gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0), "time", 0.5f));
	}
	
	public void Show()
	{
		// On arrival, iTween sends CompleteBtnTrans to this object with volumeBtn, and that is
		// where Click gets subscribed.
		iTween.MoveTo(volumeBtn.gameObject, iTween.Hash("position", volumeBtn.InitPosition, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "oncomplete", "CompleteBtnTrans", "oncompleteparams", volumeBtn, "oncompletetarget", this.gameObject) );
	}
	
	public void Hide()
	{
		StartCoroutine("HideButton");
	}

	IEnumerator HideButton()
	{
		volumeBtn.Active = true;
		iTween.MoveTo(volumeBtn.gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -volumeBtn.itemHeight, 0), "time", 0.5f, "islocal", true) );

		yield return new WaitForSeconds(0.5f);

		// The panel deactivates only after the 0.5 s slide down.
		Active = false;
	}

	private void SetBtnVolume(bool state)
	{
		// set graphics
		if(state)
		{
			volumeBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sound_on";

			volumeBtn.GetComponent<UIImageButton>().normalSprite = "sound_on";
			volumeBtn.GetComponent<UIImageButton>().hoverSprite = "sound_on";
			volumeBtn.GetComponent<UIImageButton>().pressedSprite = "sound_on";
			
			DataManager.Instance.VolumeMobile = 1;
		}
		else
		{
			volumeBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sound_off";

			volumeBtn.GetComponent<UIImageButton>().normalSprite = "sound_off";
			volumeBtn.GetComponent<UIImageButton>().hoverSprite = "sound_off";
			volumeBtn.GetComponent<UIImageButton>().pressedSprite = "sound_off";
			
			DataManager.Instance.VolumeMobile = 0;
		}
	}

	void OnDisable()
	{
		volumeBtn.Click -= HandleClick;
		rootRef.menuRef.FingerTouch -= HandleFingerTouch;
	}
}
