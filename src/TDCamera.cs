/*
 * Base for camera controllers, holding a desktop or mobile type and two flags. Active mirrors the
 * GameObject's active state, and Enabled mirrors this component and any TDCameraPC or
 * TDCameraTouch component on the same object.
 */
using UnityEngine;
using System.Collections;

public class TDCamera : MonoBehaviour {
	public enum CameraType
	{
		Desktop,
		Mobile
	};
	protected CameraType _type;
	
	private bool _active = true;
	public bool Active
	{
		get
		{
			return _active;
		}
		set
		{
			_active = value;
            gameObject.SetActive(value);
		}
	}
	
	private bool _enabled = true;
	public bool Enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			_enabled = value;
			enabled = value;
			if(GetComponent<TDCameraPC>()!=null)
				GetComponent<TDCameraPC>().enabled = value;
			if(GetComponent<TDCameraTouch>()!=null)
				GetComponent<TDCameraTouch>().enabled = value;
		}
	}

	public CameraType getType
	{
		get{return _type;}
	}

	public void OnEnable()
	{
	}
	
	public void Shake()
	{
		StartCoroutine("CShake");
	}
	
	/// <summary>
	/// Control is switched off during the shake so LateUpdate positioning does not overwrite the
	/// iTween offsets, then restored after one second.
	/// </summary>
	IEnumerator CShake()
	{
		yield return new WaitForSeconds(1f);
		Enabled = false;
		iTween.ShakePosition(gameObject,iTween.Hash("amount",new Vector3(1f,1f,1f),"time",1f));
		yield return new WaitForSeconds(1f);
		Enabled = true;
	}
}
