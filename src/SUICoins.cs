/*
 * Animates map progress. It recolours the row of coins by the current bastion, slides a new coin
 * from the last held coin to the newly conquered one, plays an effect and then asks SUIMenuMap to
 * show its buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SUICoins : GameObject2D 
{
	public SUIRootMap rootRef;

	public SUICoin[] coins;
	public SUICoin coinPrefab;
	public Transform effPrefab;

	private IEnumerator Start()
	{
		// With Bastion 1 or less nothing animates and the menu is not shown from here; index
		// Bastion - 1 must be below coins.Length.
		if(DataManager.Instance.Bastion > 1)
		{
			SUICoin currentCoin = coins[DataManager.Instance.Bastion - 2];
			SUICoin conqueredCoin = coins[DataManager.Instance.Bastion - 1];
			
			for(int i = 0; i < coins.Length; i++)
			{
				// Example: with Bastion 3 and five coins, indices 0-1 become Umal, 2-3 Samur and
				// the last one Gate.
				if(i < DataManager.Instance.Bastion - 1)
				{
					coins[i].Type = SUICoin.CoinType.Umal;
				}
				else if(i < coins.Length - 1)
				{
					coins[i].Type = SUICoin.CoinType.Samur;
				}
				else
				{
					coins[i].Type = SUICoin.CoinType.Gate;
				}
			}

			SUICoin newCoin = Instantiate(coinPrefab) as SUICoin;
			newCoin.name = "new_coin";
			newCoin.transform.parent = this.transform;
			newCoin.transform.localScale = currentCoin.transform.localScale;
			newCoin.transform.localPosition = currentCoin.transform.localPosition;
			newCoin.Layer = -17;

			yield return new WaitForSeconds(0.1f);

			audio.volume = DataManager.Instance.VolumeMobile;
			audio.Play();
			// The tween targets the conquered coin's world position over 4 s, matching the
			// following 4 s wait before the effect spawns.
			iTween.MoveTo(newCoin.gameObject, iTween.Hash("position", conqueredCoin.transform.position, "time", 4f, "easetype", iTween.EaseType.linear) );

			yield return new WaitForSeconds(4f);

			Transform eff = Instantiate(effPrefab) as Transform;
			eff.parent = this.transform;
			// The effect takes the new coin's local x and y, placed at z -1.
			eff.localPosition = new Vector3(newCoin.transform.localPosition.x, newCoin.transform.localPosition.y, -1f);

			rootRef.menuRef.ShowOptions();
		}

		yield return new WaitForSeconds(0f);
	}
}
