/*
 * Supplies the in-app store catalog to the Soomla store through IStoreAssets. The catalog holds
 * one non-consumable full-version item and one single-use resource pack, both bought through the
 * market and both listed in a single General category. No virtual currencies or currency packs are
 * offered.
 */
using System;
using System.Collections.Generic;
using Soomla;

    public class DataStore : IStoreAssets {
        private NonConsumableItem GAME;
        private SingleUseVG CURRENCY_PACK;

		/// <summary>
		/// Both items are created once here, so every getter call returns the same item objects.
		/// </summary>
		public DataStore() {
            GAME = new NonConsumableItem(												// tol_game
                                    "tol_game",                                 // id
                                    "Full Version",                          	// name
                                    "tol_game",                                 // description
                                    new PurchaseWithMarket("tol_game", 0.99f)      	// price
                                );
			
			CURRENCY_PACK = new SingleUseVG(											// tol_resources
									"Resource pack",							// name
									"1000 gold, 1000 stone, 1000 wood",			// description
									"tol_resources",									// item id
									new PurchaseWithMarket("tol_resources", 0.55f)	// the way this virtual good is purchased
									);
		}

        /// <summary>
        /// Catalog version, fixed at 0.
        /// </summary>
        public int GetVersion() {
            return 0;
        }

        public VirtualCurrency[] GetCurrencies() {
            return new VirtualCurrency[]{};
        }

        public VirtualGood[] GetGoods() {
            return new VirtualGood[] {CURRENCY_PACK};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            return new VirtualCurrencyPack[]{};
        }

        public VirtualCategory[] GetCategories() {
            VirtualCategory general =  new VirtualCategory(
                "General", new List<string>( new string[] { "tol_game", "tol_resources" } )
            );
            return new VirtualCategory[] { general };
        }

        public NonConsumableItem[] GetNonConsumableItems() {
            return new NonConsumableItem[] { GAME };
        }
    }
