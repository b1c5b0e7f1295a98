/*
 * Holds the map scene's coin and menu references and initializes Messages on Start.
 */
using UnityEngine;

public class SUIRootMap : MonoBehaviour 
{
	public SUICoins coinsRef;
	public SUIMenuMap menuRef;

	void Start()
	{
		Messages.Instance.Init();
	}
}
