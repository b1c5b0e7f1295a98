/*
 * Restores in-app purchases at startup while the store is active. It initializes the Soomla store,
 * starts the billing service and asks for restored transactions. On success, it checks one second
 * later whether the non-consumable item "tol_game" is owned and writes the result to
 * DataManager.IsPurchase. Three seconds after the request, Stop shuts the service down and removes
 * every handler.
 */
using UnityEngine;
using System.Collections;

public class RestoreTransaction : MonoBehaviour
{
	private IEnumerator Start()
	{
		if(DataStorage.Instance.ActiveStore)
		{
			Soomla.StoreController.Initialize(new DataStore());
			Soomla.Events.OnBillingSupported += HandleBillingSupported;
			Soomla.Events.OnBillingNotSupported += HandleBillingNotSupported;

			yield return new WaitForSeconds(0.5f);

			Soomla.StoreController.StartIabServiceInBg();
			Soomla.Events.OnRestoreTransactions += HandleRestoreTransactions;
			
			// Wait, otherwise a handler is not ready to work
			yield return new WaitForSeconds(1.0f);
			
			Debug.Log(Time.time + " #ERR - start restore");

			Soomla.StoreController.RestoreTransactions();
			
			Debug.Log (Time.time + " #ERR - stop restore");
			
			// A restore result that arrives after Stop finds no handler, so IsPurchase stays
			// unchanged.
			Invoke("Stop", 3);
		}
	}
	
	private void HandleBillingSupported ()
	{
		Debug.Log (Time.time + " #ERR - billing supported");
	}
	
	private void HandleBillingNotSupported ()
	{
		Debug.Log (Time.time + " #ERR - billing not supported");
	}

	private void HandleRestoreTransactions (bool success)
	{
		if(success)
		{
			StartCoroutine("Wait");
		}
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		
		Debug.Log (Time.time + " #ERR - tol_game index: " + Soomla.StoreInventory.NonConsumableItemExists("tol_game"));
		
		if(Soomla.StoreInventory.NonConsumableItemExists("tol_game"))
		{
			DataManager.Instance.IsPurchase = true;
		}
		else
		{
			DataManager.Instance.IsPurchase = false;
		}
	}

	/// <summary>
	/// Stop this instance.
	/// </summary>
	private void Stop()
	{
		Soomla.StoreController.StopIabServiceInBg();
		Soomla.Events.OnRestoreTransactions -= HandleRestoreTransactions;
		
		Soomla.Events.OnBillingSupported -= HandleBillingSupported;
		Soomla.Events.OnBillingNotSupported -= HandleBillingNotSupported;
	}
}
