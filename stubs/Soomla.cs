// Stand-in for the Soomla store SDK. No store is reachable here, so it answers unpaid: a purchase
// is cancelled (an error while the store service is off), a restore succeeds with nothing in the
// inventory. Only a test's own call to StoreInventory.MarkPaid makes an item paid.
using System;
using System.Collections.Generic;

namespace Soomla
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public readonly string ProductId;
		public readonly double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem
	{
		public readonly string Name;
		public readonly string Description;
		public readonly string ItemId;
		public readonly PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}

		public override string ToString() { return ItemId; }
	}

	public class NonConsumableItem : PurchasableVirtualItem
	{
		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency { }

	public class VirtualCurrencyPack { }

	public class VirtualCategory
	{
		public readonly string Name;
		public readonly List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	public static class Events
	{
		public delegate void Action();

		public static Action OnBillingSupported;
		public static Action OnBillingNotSupported;
		public static Action<bool> OnRestoreTransactions;
		public static Action<PurchasableVirtualItem> OnItemPurchased;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public static class StoreController
	{
		static IStoreAssets assets;

		public static bool ServiceRunning { get; private set; }

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}

		public static void StartIabServiceInBg() { ServiceRunning = true; }
		public static void StopIabServiceInBg() { ServiceRunning = false; }

		/// <summary>
		/// In this stub no market is reached: the purchase succeeds only for an id that MarkPaid
		/// added, and is reported as cancelled otherwise, unlike Soomla, which opens the store's
		/// purchase flow.
		/// </summary>
		public static void BuyMarketItem(string productId)
		{
			if (!ServiceRunning)
			{
				if (Events.OnUnexpectedErrorInStore != null) Events.OnUnexpectedErrorInStore("The store service is not running.");
				return;
			}
			PurchasableVirtualItem item = Find(productId);
			if (StoreInventory.NonConsumableItemExists(productId))
			{
				if (Events.OnItemPurchased != null) Events.OnItemPurchased(item);
			}
			else if (Events.OnMarketPurchaseCancelled != null) Events.OnMarketPurchaseCancelled(item);
		}

		/// <summary>
		/// This stub reports success at once and restores nothing, unlike Soomla, which asks the
		/// market for earlier purchases.
		/// </summary>
		public static void RestoreTransactions()
		{
			if (Events.OnRestoreTransactions != null) Events.OnRestoreTransactions(true);
		}

		static PurchasableVirtualItem Find(string productId)
		{
			if (assets != null)
				foreach (NonConsumableItem item in assets.GetNonConsumableItems())
					if (item.ItemId == productId) return item;
			return new PurchasableVirtualItem(productId, string.Empty, productId, new PurchaseWithMarket(productId, 0));
		}
	}

	public static class StoreInventory
	{
		static readonly HashSet<string> paid = new HashSet<string>();

		public static bool NonConsumableItemExists(string nonConsItemId) { return paid.Contains(nonConsItemId); }

		/// <summary>For a test's own call only: marks the item paid, or unpaid again.</summary>
		public static void MarkPaid(string itemId, bool isPaid)
		{
			if (isPaid) paid.Add(itemId);
			else paid.Remove(itemId);
		}
	}
}
