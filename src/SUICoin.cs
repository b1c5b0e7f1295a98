/*
 * Shows one coin sprite chosen by a CoinType and exposes the renderer's sorting order as Layer;
 * Awake applies defaultType so the sprite is set before the first frame.
 */
using System;
using UnityEngine;

public class SUICoin : GameObject2D 
{
	public Sprite[] coinSprites;

	public enum CoinType{None = -1, Umal = 0, Samur = 1, Gate = 2};
	public CoinType defaultType; 
	
	CoinType _type;
	public CoinType Type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;

			// None clears the sprite instead of indexing, since GetIndexByType would give -1.
			if(_type == CoinType.None)
			{
				GetComponent<SpriteRenderer>().sprite = null;
				return;
			}
			
			else
			{
				GetComponent<SpriteRenderer>().sprite = coinSprites[GetIndexByType()];
			}
		}
	}
	
	public int Layer
	{
		get
		{
			return GetComponent<SpriteRenderer>().sortingOrder;
		}
		set
		{
			GetComponent<SpriteRenderer>().sortingOrder = value;
		}
	}
	
	void Awake()
	{
		Type = defaultType;
	}
	
	/// <summary>
	/// Umal maps to 0, Samur to 1 and every other type to 2, so coinSprites needs at least three
	/// entries.
	/// </summary>
	private int GetIndexByType() 
	{
		if(_type == CoinType.None)
		{
			return -1;
		}
		if(_type == CoinType.Umal)
		{
			return 0;
		}
		else if(_type == CoinType.Samur)
		{
			return 1;
		}
		else
		{
			return 2;
		}
	}
}
