/*
 * Exposes the game object's active flag as Active; its Awake and Start do nothing.
 */
using UnityEngine;

public class UITDParent : MonoBehaviour
{
	#region Public Properties
	public bool Active {
		get {
			return gameObject.activeSelf;
		}
		set {
			gameObject.SetActive (value);
		}
	}
	#endregion

	#region Private Methods
	protected void Awake ()
	{
		
	}
	
	protected void Start ()
	{
		
	}
	#endregion
}
